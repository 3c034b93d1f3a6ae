/*
 * Has a character, used as a Mini, stand still, facing away from its hand direction, while another
 * character uses it to climb. Skills are switched off on Begin. Each Update holds it in place and,
 * once the other character reaches CharacterDoneGrouping, moves the helper there too without
 * pushing.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class MiniGivingAHand : IState, ICharacterState
	{
		private Character ownerChar;
		private Character swallowingChar;
		private ICharacterState state;
		

		public MiniGivingAHand(Character owner, Character swallower)
		{
			ownerChar = owner;
			swallowingChar = swallower;
			IsInterruptable = false;
			state = new CharacterStandingStill(owner, false);
		}

		public bool IsInterruptable { get; private set; }

		public void Update()
		{
			state.Update();
			if (swallowingChar.CurrentStateType == typeof (CharacterDoneGrouping))
			{
				IsInterruptable = true;
				ownerChar.SetState(new CharacterDoneGrouping(ownerChar), false);
			}
		}

		public void Begin()
		{
			var mini = ownerChar as Mini;
			// The helper faces opposite to GimmmeAHandDirection, the same value the climber faces
			// along.
			ownerChar.Direction = -mini.GimmmeAHandDirection;
			state.Begin();
			ownerChar.EnableSkills = false;
		}

		public void End()
		{
			state.End();
		}
	}
}
