/*
 * Supplies component-wise Rect arithmetic for tweening, applying each operation to x, y, width and
 * height separately. For example, adding (5,5,2,2) to (0,0,10,10) gives (5,5,12,12), and
 * multiplying that by 0.5 gives (2.5,2.5,6,6).
 */
using UnityEngine;

namespace Greensock.Core
{
	public class RectPropertyPolicy : IPropertyTypePolicy
	{
		public System.Type Type { get { return typeof(Rect); } }

		public object Add(object a, object b)
		{
			Rect _a = (Rect) a;
			Rect _b = (Rect) b;
			return new Rect(_a.xMin + _b.xMin, _a.yMin + _b.yMin, _a.width + _b.width, _a.height + _b.height);
		}

		public object Multiply(object a, double ratio)
		{
			Rect _a = (Rect) a;
			return new Rect(_a.xMin * (float) ratio, _a.yMin * (float) ratio, _a.width * (float) ratio, _a.height * (float) ratio);
		}

		public object Negate(object a)
		{
			Rect _a = (Rect) a;
			return new Rect(-_a.xMin, -_a.yMin, -_a.width, -_a.height);
		}
	}
}
