using UnityEngine;

namespace Assets.Scripts.Utils
{
	public static class TransformExtensions
	{
		/// <summary>
		/// The first descendant with that name, depth first; null when there is none.
		/// </summary>
		public static Transform FindChildRecursive(this Transform transform, string name)
		{
			foreach (Transform child in transform)
			{
				if (child.name == name)
					return child;

				var found = child.FindChildRecursive(name);
				if (found != null)
					return found;
			}

			return null;
		}
	}
}
