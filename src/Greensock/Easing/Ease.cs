using System;

namespace Greensock.Easing
{
	/// <summary>
	/// Maps the elapsed fraction of a tween to the fraction of the change applied. A (t, b, c, d)
	/// function, when given, is called as func(ratio, 0, 1, 1). Without one, type and power pick a
	/// power curve as in GreenSock: type 1 eases out, 2 eases in, 3 eases in and out, anything else
	/// eases in; power 0 is linear, 1 quadratic. extraParams is kept for GreenSock's signature and is
	/// not used, since the function always gets those four arguments.
	/// </summary>
	public class Ease
	{
		private readonly Func<double, double, double, double, double> func;
		private readonly int type;
		private readonly int power;

		public Ease(Func<double, double, double, double, double> func, object[] extraParams, int type, int power)
		{
			this.func = func;
			this.type = type;
			this.power = power;
		}

		public virtual double getRatio(double p)
		{
			if (func != null)
			{
				return func(p, 0, 1, 1);
			}

			double r = type == 1 ? 1 - p : type == 3 ? (p < 0.5 ? p * 2 : (1 - p) * 2) : p;
			r = Math.Pow(r, power + 1);

			if (type == 1)
			{
				return 1 - r;
			}
			if (type == 3)
			{
				return p < 0.5 ? r / 2 : 1 - r / 2;
			}
			return r;
		}
	}
}
