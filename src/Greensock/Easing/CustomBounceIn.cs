namespace Greensock.Easing
{
	/// <summary>
	/// A ball that hops on the start value, then rises to the end value.
	/// The six numbers mean the same for CustomBounceIn, CustomBounceOut and CustomBounceInOut:
	/// (t1, t2, t3, h1, h2, h3), where 0 &lt;= t1 &lt;= t2 &lt;= t3 &lt;= 1 are the times, as
	/// fractions of the duration, at which the ball touches the ground, and h1, h2, h3 are the
	/// heights of its three hops in time order, as fractions of the whole change. A hop is a
	/// parabola that leaves the ground and comes back to it; a positive height goes toward the other
	/// end value, a negative one the other way, past the ground. A hop of zero width is skipped.
	/// Here the ground is the start value 0 and the hops come before the touches: hop 1 runs from 0
	/// to t1, hop 2 from t1 to t2, hop 3 from t2 to t3; then the ball rises from t3 and slows into
	/// 1 at the end. So (1, 1, 1, 1, 1, 1) is one arc of height 1: 0 at 0, 1 at 0.5, 0.75 at 0.75
	/// and 0 at 1, where it has not risen to 1. Ratios outside 0 to 1 count as 0 or 1.
	/// </summary>
	public class CustomBounceIn : Ease
	{
		protected readonly double t1, t2, t3, h1, h2, h3;

		public CustomBounceIn(double t1, double t2, double t3, double h1, double h2, double h3)
			: base(null, null, 0, 0)
		{
			this.t1 = t1;
			this.t2 = t2;
			this.t3 = t3;
			this.h1 = h1;
			this.h2 = h2;
			this.h3 = h3;
		}

		public override double getRatio(double p)
		{
			p = p < 0 ? 0 : p > 1 ? 1 : p;

			if (p <= t1)
			{
				return Hop(p, 0, t1, h1);
			}
			if (p <= t2)
			{
				return Hop(p, t1, t2, h2);
			}
			if (p <= t3)
			{
				return Hop(p, t2, t3, h3);
			}
			return Rise((p - t3) / (1 - t3));
		}

		/// <summary>
		/// The rise from the last touch to 1, u running from 0 to 1: fast at first, slowing into 1.
		/// </summary>
		protected virtual double Rise(double u)
		{
			return 1 - (1 - u) * (1 - u);
		}

		/// <summary>
		/// The height at p of a hop from from to to: 0 at both ends, height in the middle.
		/// </summary>
		internal static double Hop(double p, double from, double to, double height)
		{
			if (to <= from)
			{
				return 0;
			}
			double u = (p - from) / (to - from);
			return 4 * height * u * (1 - u);
		}
	}
}
