/*
 * Counts tween time from zero by summing tk2d UI frame deltas on each Update, then fires a tick.
 */
using UnityEngine;

namespace Greensock.Core
{
	#region Ticker

	public class tk2dTicker : Ticker
	{
		float _time = 0;
		public override double Ticks { get { return _time; } }

		protected override void Setup()
		{
			initialTicks = 0;
		}

		public void Update()
		{
			_time += tk2dUITime.deltaTime;
			OnTick();
		}
	}

	#endregion
}
