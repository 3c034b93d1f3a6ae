/*
 * Provides addition, scaling by a ratio and negation of Vector2 values for tweening through
 * Unity's vector operators, with the ratio narrowed to float.
 */
using UnityEngine;

namespace Greensock.Core
{
	public class Vector2PropertyPolicy : IPropertyTypePolicy
	{
		public System.Type Type { get { return typeof(Vector2); } }

		public object Add(object a, object b)
		{
			return (Vector2)a + (Vector2)b;
		}

		public object Multiply(object a, double ratio)
		{
			return (Vector2)a * (float)ratio;
		}

		public object Negate(object a)
		{
			return -(Vector2)a;
		}
	}
}
