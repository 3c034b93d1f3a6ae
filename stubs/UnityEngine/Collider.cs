// Stand-in for the Unity engine's Collider: a shape that can be switched off or made a trigger; nothing is simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>World-space box; a plain Collider is a point at its position.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		internal bool IsLive => !destroyed && enabled && gameObject.activeInHierarchy;
	}
}
