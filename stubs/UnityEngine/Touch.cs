// Stand-in for the Unity engine's Touch: one finger on the screen, built by hosts for Input.SetTouches.
namespace UnityEngine
{
	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase = TouchPhase.Began)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
