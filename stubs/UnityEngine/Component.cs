// Stand-in for the Unity engine's Component: a part of a GameObject, forwarding lookups and messages to it.
namespace UnityEngine
{
	/// <summary>
	/// Forwards tag, name, the shortcut components, lookups and messages to the owning GameObject;
	/// it has fewer SendMessage and BroadcastMessage overloads than Unity's Component.
	/// </summary>
	public class Component : Object
	{
		/// <summary>The owner, set by GameObject.AddComponent.</summary>
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Collider collider => gameObject.collider;
		public Camera camera => gameObject.camera;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public ParticleSystem particleSystem => gameObject.particleSystem;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
	}
}
