/*
 * Holds a character still relative to its parent while no force is applied, and lets it drift with
 * the force while one is. Begin records a rounded local x anchor and the current parent, and it
 * plays the "Parado" clip when asked to. Update re-runs Begin when the force drops back to zero or
 * the parent changes, so the anchor always refers to the current parent and to the position where
 * the drift ended.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates {
	public class CharacterStandingStill: IState, ICharacterState
	{
		public bool IsInterruptable { get {return true;} }

		private Character character;
		private Transform parent;
		private bool playAnimation;
		private float x;
		private bool isEnabled;

		public CharacterStandingStill(Character c, bool playAnimation = true)
		{
			character = c;
			this.playAnimation = playAnimation;
		}

		public void Update ()
		{
			var curParent = character.Parent;
			// A zero ForceApplied is the only condition under which the character is pinned.
			var isTrainStopped = character.ForceApplied == 0;

			if (!isTrainStopped)
			{
				isEnabled = false;
			}
			else if (!isEnabled)
			{
				Begin();
			}

			// A new parent makes the stored local x meaningless, so the anchor is retaken.
			if (curParent != parent) Begin();

			if (isEnabled)
			{
				var pos = character.LocalPosition;
				pos.x = x;
				character.LocalPosition = pos;
			}
			else
			{
				var pos = character.LocalPosition;
				// While force is applied, local x moves by ForceApplied units per second, scaled
				// by the frame time.
				pos.x += character.ForceApplied * Time.deltaTime;
				character.LocalPosition = pos;
			}
		}

		public void Begin ()
		{
			if (playAnimation)
				character.PlayAnimation ("Parado");
			// The anchor is rounded to a whole unit; a local x of 12.6 is held at 13.
			x = Mathf.RoundToInt(character.LocalPosition.x);
			parent = character.Parent;
			isEnabled = character.ForceApplied == 0;
		}

		public void End ()
		{
		}
	}
}
