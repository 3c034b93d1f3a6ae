// Stand-in for the Unity engine's GUI: immediate-mode controls that draw nothing; buttons are never clicked.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
		}

		public static bool Button(Rect position, string text) => false;
	}
}
