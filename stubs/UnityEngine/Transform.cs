// Stand-in for the Unity engine's Transform: position and scale in a parent/child tree; rotation is stored, not composed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Parent's world position plus parent's world scale times localPosition, per component.</summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.WorldScale, localPosition); }
			set
			{
				if (_parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = _parent.WorldScale;
				Vector3 d = value - _parent.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		internal Vector3 WorldScale => _parent == null ? localScale : Vector3.Scale(_parent.WorldScale, localScale);

		private static float Div(float a, float b) => b == 0f ? 0f : a / b;

		/// <summary>The same stored rotation as localRotation (parents' rotations are not composed).</summary>
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 localEulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>Setting keeps the world position (localPosition is recomputed).</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				for (Transform p = value; p != null; p = p._parent)
				{
					if (ReferenceEquals(p, this))
					{
						return;
					}
				}
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				Detach();
				_parent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
				if (was != gameObject.activeInHierarchy)
				{
					Engine.Propagate(gameObject, !was);
				}
			}
		}

		internal void Detach()
		{
			if (_parent != null)
			{
				_parent.children.Remove(this);
				_parent = null;
			}
		}

		/// <summary>Finds a child by name or by path "a/b", including inactive ones.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		/// <summary>Unity 4's name for Find.</summary>
		public Transform FindChild(string name) => Find(name);

		/// <summary>Moves by the offset in world space.</summary>
		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		/// <summary>Enumerates a snapshot of the direct children.</summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
