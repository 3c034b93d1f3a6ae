// Stand-in for the Unity engine's RaycastHit: what Physics.Raycast or Rigidbody.SweepTest found.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}
}
