/*
 * Plays the "Vomita" clip for a FatMo and stays uninterruptable until it completes, then sets the
 * character to CharacterDoneGrouping without pushing.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class FatMoSpitting : IState, ICharacterState
	{
		private FatMo character;
		public FatMoSpitting(FatMo c)
		{
			character = c;	
			IsInterruptable = false;
		}


		public bool IsInterruptable { get; private set; }

		public void Update()
		{
		}

		private void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip)
		{
			IsInterruptable = true;
			character.SetState(new CharacterDoneGrouping(character), false);
		}

		public void Begin()
		{
			character.PlayAnimation("Vomita", onComplete);
		}

		public void End()
		{

		}
	}
}
