// Stand-in for the Unity engine's BoxCollider: a box given by a local center and size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>Center at position + center * world scale, size * |world scale|.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.WorldScale;
				Vector3 abs = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, abs));
			}
		}
	}
}
