namespace Assets.Scripts.Core.StateMachine
{
	/// <summary>
	/// A state of a camera or character: Begin when it becomes current, Update each frame, End
	/// when it is left. A state that is not interruptable is not replaced.
	/// </summary>
	public interface IState
	{
		bool IsInterruptable { get; }

		void Begin();
		void End();
		void Update();
	}
}
