// Stand-in for the Unity engine's Camera: an orthographic view mapping screen pixels to world units; it renders nothing.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private static Camera _main;

		/// <summary>The camera set here, else the first live camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				if (_main)
				{
					return _main;
				}
				return Engine.objects.Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(cam => cam != null && cam.IsLive);
			}
			set { _main = value; }
		}

		/// <summary>Half the view height in world units.</summary>
		public float orthographicSize { get; set; } = 5f;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>World units per screen pixel.</summary>
		private float Unit => orthographicSize / (pixelHeight / 2f);

		/// <summary>world = camera position + (screen - size/2) / (height/2) * orthographicSize; z is the given z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * Unit, c.y + (p.y - pixelHeight / 2f) * Unit, p.z);
		}

		/// <summary>The inverse of ScreenToWorldPoint; z is the given z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + pixelWidth / 2f, (p.y - c.y) / Unit + pixelHeight / 2f, p.z);
		}

		/// <summary>Viewport (0..1 across the screen) to world; z is the given z.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z));

		/// <summary>A ray from the screen point's world position at the camera's z, pointing along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
		}
	}
}
