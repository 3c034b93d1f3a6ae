namespace Greensock.Easing
{
	/// <summary>
	/// The hops of CustomBounceIn on the start value, with the same six numbers (t1, t2, t3, h1, h2,
	/// h3), then a travel from t3 to the end value that speeds up and slows down (quadratic in and
	/// out), so it starts at 0 and ends at 1. (0, 0, 0.25, 0, 0, 0.026) jolts by 0.026 over the first
	/// quarter, then travels; (0, 0.15, 0.3, 0, 0.026, -0.1) hops 0.026 forward, then 0.1 back, then
	/// travels from 0.3.
	/// </summary>
	public class CustomBounceInOut : CustomBounceIn
	{
		public CustomBounceInOut(double t1, double t2, double t3, double h1, double h2, double h3)
			: base(t1, t2, t3, h1, h2, h3)
		{
		}

		protected override double Rise(double u)
		{
			return u < 0.5 ? 2 * u * u : 1 - 2 * (1 - u) * (1 - u);
		}
	}
}
