using System;

namespace Greensock.Easing
{
	/// <summary>
	/// Sine eases: 1 - cos(p * pi / 2) in, sin(p * pi / 2) out, (1 - cos(p * pi)) / 2 in and out.
	/// </summary>
	public static class Sine
	{
		public static readonly Ease easeIn = new Ease((t, b, c, d) => -c * Math.Cos(t / d * (Math.PI / 2)) + c + b, null, 0, 0);
		public static readonly Ease easeOut = new Ease((t, b, c, d) => c * Math.Sin(t / d * (Math.PI / 2)) + b, null, 0, 0);
		public static readonly Ease easeInOut = new Ease((t, b, c, d) => -c / 2 * (Math.Cos(Math.PI * t / d) - 1) + b, null, 0, 0);
	}
}
