/*
 * Plays a grouped character's grouping animation, the "Agrupa" clip plus the given suffix, while
 * an embedded standing-still state holds the character in place without playing its own idle clip.
 * The state stays uninterruptable until the clip completes. On completion it starts the group
 * particles, becomes interruptable and resets the character's state.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class CharacterGrouping : IState, ICharacterState
	{
		private GroupedCharacter character;
		private string animSufix;
		private ICharacterState standing;

		public CharacterGrouping(GroupedCharacter c, string sufix)
		{
			character = c;
			animSufix = sufix;
			IsInterruptable = false;
			standing = new CharacterStandingStill(c, false);
		}


		public bool IsInterruptable { get; private set; }

		public void Update()
		{
			standing.Update();
		}

		private void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip)
		{
			character.GroupParticles.Play();
			IsInterruptable = true;
			character.ResetState();
		}

		public void Begin()
		{
			character.PlayAnimation("Agrupa" + animSufix, onComplete);
			standing.Begin();
		}

		public void End()
		{
			standing.End();
		}
	}
}
