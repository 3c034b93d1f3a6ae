/*
 * Measures tween time as seconds of Unity game time since Setup, and fires a tick each time Update
 * is called.
 */
using UnityEngine;

namespace Greensock.Core
{
   public class UnityTicker : Ticker
   {
      public override double Ticks
      {
         get { return Time.time - initialTicks; }
      }
      protected override void Setup()
      {
         initialTicks = Time.time;
      }
      public void Update()
      {
         OnTick();
      }
   }
}
