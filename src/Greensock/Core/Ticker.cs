using System;

namespace Greensock.Core
{
	/// <summary>
	/// A clock that tweens follow. Ticks is the time now, in the ticker's own units (seconds for
	/// UnityTicker and tk2dTicker), counted from initialTicks; Setup runs when the ticker is made.
	/// A subclass calls OnTick each time it advances, which raises Tick.
	/// </summary>
	public abstract class Ticker
	{
		protected double initialTicks;

		public event Action Tick;

		protected Ticker()
		{
			Setup();
		}

		public abstract double Ticks { get; }

		protected abstract void Setup();

		protected void OnTick()
		{
			var tick = Tick;
			if (tick != null)
			{
				tick();
			}
		}
	}
}
