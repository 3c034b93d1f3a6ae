// Stand-in for the Unity engine's GameObject: a named, tagged holder of components with a Transform and an active flag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool dying;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>Objects whose activeInHierarchy changes get their messages at once.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
			{
				Engine.Propagate(this, !was);
			}
		}

		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds missing RequireComponent types first; Awake and OnEnable run at once when active.</summary>
		public Component AddComponent(Type type)
		{
			// Only the first type named by each RequireComponent is added here. Unity's attribute
			// can name up to three types.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
				if (activeInHierarchy)
				{
					Engine.Activate(mb);
				}
			}
			return c;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>This object, then its children depth first; skips inactive ones unless asked.</summary>
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Descendants(includeInactive).OfType<T>().ToArray();

		private IEnumerable<Component> Descendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return Enumerable.Empty<Component>();
			}
			return components.Concat(transform.children.SelectMany(t => t.gameObject.Descendants(includeInactive)));
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method (any visibility, 0 or 1 parameter) on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value) => Receive(Engine.Send(this, methodName, value), "SendMessage " + methodName, SendMessageOptions.RequireReceiver);

		/// <summary>Like SendMessage, on this object and all its active descendants.</summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Receive(Broadcast(this, methodName), "BroadcastMessage " + methodName, options);

		private static bool Broadcast(GameObject go, string methodName)
		{
			bool received = Engine.Send(go, methodName, null);
			foreach (Transform child in go.transform.children.ToArray())
			{
				received |= Broadcast(child.gameObject, methodName);
			}
			return received;
		}

		private static void Receive(bool received, string what, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError(what + " has no receiver!");
			}
		}

		/// <summary>Finds an active object by name, or by a path "a/b" ("/a/b" starts at a root).</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.objects)
			{
				if (!go.destroyed && go.activeInHierarchy && Matches(go.transform, parts, rooted))
				{
					return go;
				}
			}
			return null;
		}

		private static bool Matches(Transform t, string[] parts, bool rooted)
		{
			int first = rooted ? 1 : 0;
			for (int i = parts.Length - 1; i >= first; i--)
			{
				if (ReferenceEquals(t, null) || t.name != parts[i])
				{
					return false;
				}
				t = t.parent;
			}
			return !rooted || ReferenceEquals(t, null);
		}
	}
}
