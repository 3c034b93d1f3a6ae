/*
 * Plays the "ViraFrenteLado" turn clip and pops itself off the character's state stack when the
 * clip completes, which returns the character to the state under it, for example the walk that
 * pushed the turn.
 */
using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class CharacterTurning : IState, ICharacterState
	{
		private Character character;
		public CharacterTurning(Character c)
		{
			character = c;
			IsInterruptable = true;
		}


		public bool IsInterruptable { get; private set; }

		public void Update()
		{
		}

		private void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip)
		{
			character.PopState();
		}

		public void Begin()
		{
			character.PlayAnimation("ViraFrenteLado", onComplete);
		}

		public void End()
		{

		}
	}
}
