// Stand-in for the Unity engine's Input: keys, mouse and touches set by the host; Down/Up edges last for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		private static readonly HashSet<int> mouseHeld = new HashSet<int>();
		private static readonly HashSet<int> mouseDown = new HashSet<int>();
		private static readonly HashSet<int> mouseUp = new HashSet<int>();
		private static Touch[] _touches = new Touch[0];

		/// <summary>Screen position of the mouse, in pixels.</summary>
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => mouseHeld.Contains(button);
		public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);

		public static int touchCount => _touches.Length;
		public static Touch[] touches => (Touch[])_touches.Clone();

		/// <summary>Host: presses or releases a key; GetKeyDown/Up stay true until the next frame ends.</summary>
		public static void SetKey(KeyCode key, bool isHeld) => Set(held, down, up, key, isHeld);

		/// <summary>Host: presses or releases a mouse button (0 left, 1 right, 2 middle).</summary>
		public static void SetMouseButton(int button, bool isHeld) => Set(mouseHeld, mouseDown, mouseUp, button, isHeld);

		/// <summary>Host: the touches on screen from now on (none clears them).</summary>
		public static void SetTouches(params Touch[] touches) => _touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();

		private static void Set<T>(HashSet<T> h, HashSet<T> d, HashSet<T> u, T item, bool isHeld)
		{
			if (isHeld && h.Add(item))
			{
				d.Add(item);
			}
			else if (!isHeld && h.Remove(item))
			{
				u.Add(item);
			}
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown.Clear();
			mouseUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			mouseHeld.Clear();
			_touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
