namespace Greensock.Easing
{
	/// <summary>
	/// The ratio is the elapsed fraction itself.
	/// </summary>
	public static class Linear
	{
		public static readonly Ease ease = new Ease(null, null, 0, 0);
	}
}
