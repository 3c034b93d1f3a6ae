// Stand-in for the Unity engine's Rigidbody: settings kept as given, and SweepTest over BoxCollider boxes; no physics runs.

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints { get; set; }
		public bool useGravity { get; set; } = true;

		/// <summary>
		/// Moves this object's BoxCollider box along direction by up to distance and reports the first other
		/// live, non-trigger BoxCollider it would touch. Boxes already overlapping at the start are ignored.
		/// </summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			BoxCollider own = GetComponent<BoxCollider>();
			if (own == null || !own.IsLive)
			{
				return false;
			}
			Bounds b = own.bounds;
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (BoxCollider box in Physics.Boxes())
			{
				if (box.isTrigger || box.gameObject == gameObject)
				{
					continue;
				}
				Bounds other = box.bounds;
				Bounds grown = new Bounds(other.center, other.size + b.size);
				if (Physics.Slab(b.center, dir, grown, out float enter, out float exit) && enter >= 0f && enter < exit && enter <= distance && enter < best)
				{
					best = enter;
					hitInfo = new RaycastHit { collider = box };
				}
			}
			return best < float.PositiveInfinity;
		}
	}
}
