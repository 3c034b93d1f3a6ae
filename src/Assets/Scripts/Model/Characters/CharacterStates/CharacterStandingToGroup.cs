/*
 * Keeps a character standing and waiting for its partner to reach a given state type. Each Update
 * runs the embedded standing-still state, and once the other character's current state is exactly
 * actionWaitingFor, it sets the owner to nextState without pushing. Begin optionally faces the
 * owner a fixed way before starting to stand.
 */
using System;
using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class CharacterStandingToGroup : IState, ICharacterState
	{
		private Type actionWaitingFor;

		private Character ownerChar;
		private Character otherChar;
		private CharacterStandingStill standingState;
		private ICharacterState nextState;
		private float direction;

		public CharacterStandingToGroup(Character owner, Character other, Type waitingFor, ICharacterState next, float direction = float.NaN)
		{
			this.direction = direction;
			ownerChar = owner;
			otherChar = other;
			actionWaitingFor = waitingFor;
			nextState = next;
			standingState = new CharacterStandingStill(owner);
		}

		public bool IsInterruptable
		{
			get { return true; }
		}

		public void Update()
		{	
			standingState.Update();
			// The match is on the exact runtime type, so a subclass of the awaited state does not
			// count.
			if (otherChar.CurrentStateType == actionWaitingFor) {
				ownerChar.SetState(nextState, false);
			}
		}

		public void Begin()
		{
			// NaN means no direction was given, so the current facing is kept.
			if ( ! float.IsNaN(direction) )
				ownerChar.Direction = direction;
			standingState.Begin();
		}

		public void End()
		{
			standingState.End();
		}
	}
}
