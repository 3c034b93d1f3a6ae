/*
 * Owns two tween tickers, one on game time and one on tk2d UI time, and advances both on each
 * FixedUpdate call. Init installs the game-time ticker as TweenNano's default; TweenerControler
 * also assigns that default, and the later assignment is the one in effect.
 */
using UnityEngine;
using Greensock.Core;
using System.Linq.Expressions;

namespace Assets.Scripts.Managers
{
	public class TweenerManager : IManager
	{
		private UnityTicker ticker;
		private tk2dTicker tk2dTicker;

		public Ticker UnityTicker
		{
			get { return ticker; }
		}
		public Ticker Tk2dTicker
		{
			get { return tk2dTicker; }
		}
		public void FixedUpdate()
		{
			ticker.Update();
			tk2dTicker.Update();
		}

		public void Init()
		{
			ticker = new UnityTicker();
			tk2dTicker = new tk2dTicker();
			Greensock.TweenNano.defaultTicker = ticker;
		}

		public void ApplicationPause()
		{

		}

		public void ApplicationQuit()
		{

		}
	}
}
