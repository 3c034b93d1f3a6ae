using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	/// <summary>
	/// A state of a character's state stack.
	/// </summary>
	public interface ICharacterState : IState
	{
	}
}
