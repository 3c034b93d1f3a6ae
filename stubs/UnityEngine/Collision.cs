// Stand-in for the Unity engine's Collision: the other collider of a contact, for OnCollision messages sent by hosts.
namespace UnityEngine
{
	public class Collision
	{
		public Collision(Collider collider) => this.collider = collider;

		public Collider collider { get; private set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
	}
}
