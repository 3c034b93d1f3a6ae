/*
 * Has a character swallow a waiting target. Begin resets the swallower unless the target is still
 * in CharacterStandingToGroup and within 40 units of the group position. It then disables skills,
 * faces both characters toward the target, plays the swallow sound and clips, raises the target's
 * depth and tweens it into place. When "EngoleMini" completes, the swallower goes idle and moves
 * to CharacterDoneGrouping.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class MoSwallowingCharacter : IState, ICharacterState
	{
		private Character character;
		private Character target;
		private Vector3 groupPosition;

		public MoSwallowingCharacter(Character c, Character t, Vector3 groupPosition)
		{
			this.groupPosition = groupPosition;
			IsInterruptable = false;
            character = c;
            target = t;
		}

		public bool IsInterruptable { get; private set; }

		public void Update()
		{
		}


		void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip)
		{
			character.PlayAnimation("Parado");

			IsInterruptable = true;
			character.SetState(new CharacterDoneGrouping(character), false);
		}

		private bool targetTooFar()
		{
			return (character.Position + character.Offset - groupPosition).magnitude > 40f;
		}

		private bool targetStillWaiting()
		{
			return target.CurrentStateType == typeof(CharacterStandingToGroup);
		}

		public void Begin()
		{
			if (!targetStillWaiting() || targetTooFar())
			{
				IsInterruptable = true;
				character.ResetState();
				return;
			}

			character.EnableSkills = false;

			// Sign of the x gap: a target to the right gives 1, and the same value faces both
			// characters.
			var dir = Mathf.Sign(target.X - character.X);
			AudioController.Play("Swallow");
			character.PlayAnimation("EngoleMini", onComplete);
			character.Direction = dir;

			// The OR sets the 8 bit on the target's weight value before adding 70; a value of 2
			// gives 80, while a value that already has that bit keeps it.
			var newZ = 70 + (8 | (int)target.Weight);
			var newPos = target.Position;
			newPos.z = newZ;
			target.Position = newPos;
			target.Direction = dir;
			target.PlayAnimation("Engolido");
			// After a 0.15 s delay the target slides over 0.15 s to 70 units opposite the
			// swallower's facing and 30 units down.
			Greensock.TweenNano.to(target.transform, 0.15f, new {
				position = target.transform.position + new Vector3(70 * -character.Direction, -30),
				delay = 0.15f
			});
		}

		public void End()
		{
		}
	}
}
