namespace Greensock.Easing
{
	/// <summary>
	/// A ball that falls onto the end value, then hops on it. The six numbers (t1, t2, t3, h1, h2,
	/// h3) mean what they mean for CustomBounceIn: the touches of the ground and the heights of the
	/// three hops. Here the ground is the end value 1 and the hops come after the touches: the ball
	/// falls from 0, speeding up, and first touches 1 at t1; hop 1 runs from t1 to t2, hop 2 from t2
	/// to t3 and hop 3 from t3 to 1, a positive height going back toward 0. So (0.85, 1, 1, 0.026,
	/// 0, 0) first reaches 1 at 0.85, rebounds to 0.974 and settles at 1. Ratios outside 0 to 1
	/// count as 0 or 1.
	/// </summary>
	public class CustomBounceOut : CustomBounceIn
	{
		public CustomBounceOut(double t1, double t2, double t3, double h1, double h2, double h3)
			: base(t1, t2, t3, h1, h2, h3)
		{
		}

		public override double getRatio(double p)
		{
			p = p < 0 ? 0 : p > 1 ? 1 : p;

			if (p < t1)
			{
				double u = p / t1;
				return u * u;
			}
			if (p < t2)
			{
				return 1 - Hop(p, t1, t2, h1);
			}
			if (p < t3)
			{
				return 1 - Hop(p, t2, t3, h2);
			}
			return 1 - Hop(p, t3, 1, h3);
		}
	}
}
