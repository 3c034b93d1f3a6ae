using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	/// <summary>
	/// The state in which an action between characters ends: the character stands still and can
	/// be left.
	/// </summary>
	public class CharacterDoneGrouping : IState, ICharacterState
	{
		private ICharacterState standing;

		public CharacterDoneGrouping(Character c)
		{
			standing = new CharacterStandingStill(c, false);
		}

		public bool IsInterruptable
		{
			get { return true; }
		}

		public void Update()
		{
			standing.Update();
		}

		public void Begin()
		{
			standing.Begin();
		}

		public void End()
		{
			standing.End();
		}
	}
}
