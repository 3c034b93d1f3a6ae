/*
 * Runs the kick a character gives a waiting target. Begin resets the kicker unless the target is
 * still in CharacterStandingToGroup and the kicker is within 40 units of the group position.
 * Otherwise the kicker is held still, turned to the target's facing, and the "Chuta" clip is
 * played. The frame tagged "Hit" plays the kick sound and ends the state with
 * CharacterDoneGrouping, and clip completion falls back to the idle clip.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class IniKickingFatMo : IState, ICharacterState
	{
		private Character character;
		private Character target;
		private ICharacterState state;
		private Vector3 groupPosition;

		public IniKickingFatMo(Character c, Character t, Vector3 groupPos)
		{
			IsInterruptable = false;
            character = c;
            target = t;
            groupPosition = groupPos;
			// The standing-still state is built without its own clip so that it does not override
			// "Chuta".
			state = new CharacterStandingStill(c, false);
		}

		public bool IsInterruptable { get; private set; }

		public void Update()
		{
			state.Update();
		}

		void onTrigger(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip, int index)
		{
			var clip = tk2DSpriteAnimationClip.GetFrame(index);
			// Frame events other than "Hit" are ignored.
			if (clip.eventInfo != "Hit") return;

			AudioController.Play("Kick");

			IsInterruptable = true;
			character.SetState(new CharacterDoneGrouping(character), false);
		}

		void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
		{
			// The "Parado" clip plays when "Chuta" completes.
			character.PlayAnimation("Parado");
		}

		private bool targetTooFar()
		{
            Debug.Log(character.Position + " " + character.Offset + " " + groupPosition);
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
			state.Begin();
			
			character.Direction = target.Direction;
			character.PlayAnimation("Chuta", onComplete, onTrigger);
			
		}

		public void End()
		{
			state.End();
		}
	}
}
