using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	/// <summary>
	/// The state in which an action between characters ends: the character stands still, holding
	/// nothing, so that a tween can still carry it, and can be left.
	/// </summary>
	public class CharacterDoneGrouping : IState, ICharacterState
	{
		public CharacterDoneGrouping(Character c)
		{
		}

		public bool IsInterruptable
		{
			get { return true; }
		}

		public void Update()
		{
		}

		public void Begin()
		{
		}

		public void End()
		{
		}
	}
}
