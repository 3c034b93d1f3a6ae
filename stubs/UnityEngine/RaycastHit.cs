// Stand-in for the Unity engine's RaycastHit: what Physics.Raycast or Rigidbody.SweepTest found.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}
}
