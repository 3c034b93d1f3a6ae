namespace Greensock.Easing
{
	/// <summary>
	/// Quadratic eases: p * p in, 1 - (1 - p)^2 out, and the two halves joined at 0.5.
	/// </summary>
	public static class Quad
	{
		public static readonly Ease easeIn = new Ease(null, null, 2, 1);
		public static readonly Ease easeOut = new Ease(null, null, 1, 1);
		public static readonly Ease easeInOut = new Ease(null, null, 3, 1);
	}
}
