/*
 * Carries a character up onto a target that is giving a hand. Begin checks the target is still
 * waiting, directly or under a stacked state, and that the character is within 40 units of the
 * group position. It then faces the target's GimmmeAHandDirection, fixes the start and landing x
 * 200 units apart, scales the arc height and starts the clips on both characters. Each Update
 * moves along x and derives the height from progress, and on landing it moves to
 * CharacterDoneGrouping.
 */
using Assets.Scripts.Core.StateMachine;
using Greensock.Easing;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class IniOnGimmeAHand : IState, ICharacterState
	{
		private Character character;
		private Character target;
		private float landX;
		private float baseY;
		private float startX;
		private float jumpHeight;
		private Vector3 groupPosition;

		/// <summary>
		/// Horizontal length of the hop in units.
		/// </summary>
		private const float jumpDistance = 200;
		private const float platHeight = 110;
		/// <summary>
		/// Only the rising part of the shared curve is used: progress runs from 0 to this value
		/// over the hop.
		/// </summary>
		private const float jumpFactor = 0.75f;
		public IniOnGimmeAHand(Character c, Character t, Vector3 groupPos)
		{
			IsInterruptable = false;
            character = c;
            target = t;
            groupPosition = groupPos;
        }

		private static CustomBounceIn parabolicBounce = new CustomBounceIn(1, 1, 1, 1, 1, 1);

		public bool IsInterruptable { get; private set; }

		public void Update()
		{
            Jump();
		}

		protected void Jump()
		{
            MoveForward(landX, character.Speed);

            // Progress is distance covered divided by 200, scaled by 0.75; after 100 units the
            // ratio is 0.375.
            float ratio = Mathf.Abs(character.X - startX) / jumpDistance * jumpFactor;

            float h = (float)parabolicBounce.getRatio(ratio);
            if ( float.IsNaN(h) || float.IsInfinity(h) ) {
                h = 0;
            }
            // Y is set to the starting height plus h times jumpHeight, so the offset never builds
            // up from frame to frame.
            character.Translate(new Vector3(0, baseY - character.Y + h * jumpHeight));

			// MoveForward clamps the final step, so X reaches landX exactly.
			if (Mathf.Approximately (character.X, landX)) {
				character.PlayAnimation ("Parado");
				IsInterruptable = true;
				character.SetState (new CharacterDoneGrouping (character), false);
			}
		}

		protected void MoveForward(float to, float speed)
		{
			float d = to - character.X;
			Vector3 dPlus = Vector3.right * Mathf.Sign(d);

			float walk = speed * Time.deltaTime;
			// The remaining distance is the absolute value of d, so the last step stops on the
			// target.
			if (walk > d * dPlus.x) {
				walk = d * dPlus.x;
			}
            dPlus.x *= walk;
			character.Translate(dPlus);
		}

		void onTrigger(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip, int index)
		{
			var clip = tk2DSpriteAnimationClip.GetFrame(index);
			if (clip.eventInfo != "Hit") return;

			IsInterruptable = true;
			character.SetState(new CharacterDoneGrouping(character), false);
		}

		void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
		{
			character.PlayAnimation("PulaPezinho");
		}

		private bool targetTooFar()
		{
			return (character.Position + character.Offset - groupPosition).magnitude > 40f;
		}

		private bool targetStillWaiting()
		{
			var waitType = typeof(CharacterStandingToGroup);
			// The stacked state counts too, which covers a target with another state pushed over
			// CharacterStandingToGroup.
			return target.CurrentStateType == waitType || target.StackedStateType == waitType;
		}

		public void Begin()
		{
			if (!targetStillWaiting() || targetTooFar())
			{
				IsInterruptable = true;
				character.ResetState();
				return;
			}
			var targetMini = target as Mini;
			// The target is used as a Mini here, so the hop direction comes from its
			// GimmmeAHandDirection.
			character.Direction = targetMini.GimmmeAHandDirection;

            startX = character.X;
            landX = startX + character.Direction * jumpDistance;
            baseY = character.Y;

			// The height is scaled so that the curve value at full progress times jumpHeight
			// equals platHeight; if getRatio(0.75) returned 0.5, jumpHeight would be 220, and the
			// landing would sit 110 above baseY.
			jumpHeight = 1 / (float)parabolicBounce.getRatio(jumpFactor) * platHeight;

			AudioController.Play("Pezinho");
			character.PlayAnimation("PulaPezinho");
			target.PlayAnimation("Pezinho");
		}

		public void End()
		{

		}
	}
}
