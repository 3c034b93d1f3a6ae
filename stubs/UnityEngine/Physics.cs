// Stand-in for the Unity engine's Physics: ray casts against the world boxes of live BoxColliders; no simulation.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>The nearest live BoxCollider (triggers too) within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (BoxCollider box in Boxes())
			{
				if (Slab(ray.origin, ray.direction, box.bounds, out float enter, out float exit) && exit >= 0f)
				{
					float t = Math.Max(enter, 0f);
					if (t <= distance && t < best)
					{
						best = t;
						hitInfo = new RaycastHit { collider = box };
					}
				}
			}
			return best < float.PositiveInfinity;
		}

		internal static BoxCollider[] Boxes()
		{
			return Engine.objects.SelectMany(go => go.components).OfType<BoxCollider>().Where(box => box.IsLive).ToArray();
		}

		/// <summary>Where origin + t*dir enters and leaves the box; false on a miss.</summary>
		internal static bool Slab(Vector3 origin, Vector3 dir, Bounds b, out float enter, out float exit)
		{
			enter = float.NegativeInfinity;
			exit = float.PositiveInfinity;
			Vector3 lo = b.min;
			Vector3 hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				float o = At(origin, i), d = At(dir, i), l = At(lo, i), h = At(hi, i);
				if (Math.Abs(d) < 1e-9f)
				{
					if ((o <= l || o >= h) && !(l == h && o == l))
					{
						return false;
					}
					continue;
				}
				float t1 = (l - o) / d;
				float t2 = (h - o) / d;
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit;
		}

		private static float At(Vector3 v, int i) => i == 0 ? v.x : (i == 1 ? v.y : v.z);
	}
}
