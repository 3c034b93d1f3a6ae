/*
 * Provides addition, scaling by a ratio and negation of Vector3 values for tweening through
 * Unity's vector operators, with the ratio narrowed to float.
 */
using UnityEngine;

namespace Greensock.Core
{
	public class Vector3PropertyPolicy : IPropertyTypePolicy
	{
		public System.Type Type { get { return typeof(Vector3); } }

		public object Add(object a, object b)
		{
			return (Vector3)a + (Vector3)b;
		}

		public object Multiply(object a, double ratio)
		{
			return (Vector3)a * (float)ratio;
		}

		public object Negate(object a)
		{
			return -(Vector3)a;
		}
	}
}
