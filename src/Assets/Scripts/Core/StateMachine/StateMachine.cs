using System;

namespace Assets.Scripts.Core.StateMachine
{
	/// <summary>
	/// Holds one current state over a default one; a state that is not interruptable is not
	/// replaced.
	/// </summary>
	public class StateMachine
	{
		private readonly IState defaultState;
		private IState current;

		public StateMachine(IState defaultState)
		{
			this.defaultState = defaultState;
			current = defaultState;
			current.Begin();
		}

		public Type TopStateType
		{
			get { return current.GetType(); }
		}

		public void SetState(IState state)
		{
			if (!current.IsInterruptable)
				return;

			current.End();
			current = state;
			current.Begin();
		}

		public void Update()
		{
			current.Update();
		}

		/// <summary>
		/// Back to the default state.
		/// </summary>
		public void Reset()
		{
			SetState(defaultState);
		}
	}
}
