// Stand-in for the Unity engine's Object: base of scene objects, with Unity's "destroyed equals null" comparison.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name = "";

		/// <summary>Set once the engine has destroyed the object.</summary>
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>At the end of the current frame, or at once outside Engine.Frame.</summary>
		public static void Destroy(Object obj) => Engine.Destroy(obj);

		/// <summary>Keeps the object's GameObject (if a root) through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component c ? c.gameObject : null);
			if (!ReferenceEquals(go, null))
			{
				go.keepOnLoad = true;
			}
		}

		/// <summary>The first component of the type on an active object.</summary>
		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(go => !go.destroyed && go.activeInHierarchy)
				.SelectMany(go => go.components)
				.FirstOrDefault(type.IsInstanceOfType);
		}

		public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().FullName + ")";
	}
}
