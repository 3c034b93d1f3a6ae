/*
 * Gates the start of grouping for a character heading to a target that waits in
 * CharacterStandingToGroup. The constructor turns the owner to face the target's way and switches
 * its gravity off until End. Begin resets the owner if the target is no longer waiting, if the
 * owner is more than 40 units from the group position, or if the target lacks headroom. Otherwise
 * the first Update invokes the optional callback and moves the owner to CharacterDoneGrouping
 * without pushing.
 */
using System;
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class CharacterPreparingToGroup : IState, ICharacterState
	{
		private Action doneCallback;
		
		private Character owner;
		private Character target;
		private Vector3 groupPosition;

		private float groupedCharHeight;
		public CharacterPreparingToGroup(Character owner, Character target, Vector3 groupPosition, float groupedCharHeight, Action doneCallback = null)
		{
			this.groupedCharHeight = groupedCharHeight;
			this.doneCallback = doneCallback;
			this.owner = owner;
			this.target = target;
			this.groupPosition = groupPosition;
			IsInterruptable = false;

			owner.Direction = target.Direction;
			owner.UseGravity = false;
		}


		public bool IsInterruptable { get; private set; }


		public void Update()
		{
			IsInterruptable = true;
			if (doneCallback != null) doneCallback();
			// This runs on the first frame after a successful Begin, so the state lasts a single
			// Update.
			owner.SetState(new CharacterDoneGrouping(owner), false);
		}


		public void Begin()
		{
			if (!targetStillWaiting() || targetTooFar() || !sweepTestOk())
			{
				IsInterruptable = true;
				owner.ResetState();
			}
		}

		private bool targetStillWaiting()
		{
			return target.CurrentStateType == typeof(CharacterStandingToGroup);
		}

		private bool targetTooFar()
		{
			// The owner's offset point is compared with the group position; a distance of exactly
			// 40 still passes.
			return (owner.Position + owner.Offset - groupPosition).magnitude > 40f;
		}

		private bool sweepTestOk()
		{
			// The headroom needed is the grouped height minus the target's own height; for
			// example, 120 minus 60 gives 60 units, and the sweep upward must hit nothing over
			// that span.
			var dist = groupedCharHeight - target.Height;
			return !target.SweepTest(Vector3.up, dist);
		}

	    public void End()
	    {
			owner.UseGravity = true;
	    }
	}
}
