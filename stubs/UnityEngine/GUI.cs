// Stand-in for the Unity engine's GUI: immediate-mode controls that draw nothing; the host reads the last label and presses a button by its caption.
namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>Host: the text of the last Label drawn.</summary>
		public static string LastLabel { get; private set; }

		/// <summary>Host: the caption of the button that the next Button call with it reports as clicked (once).</summary>
		public static string Pressed { get; set; }

		public static void Label(Rect position, string text)
		{
			LastLabel = text;
		}

		public static bool Button(Rect position, string text)
		{
			if (Pressed == null || text != Pressed)
			{
				return false;
			}
			Pressed = null;
			return true;
		}
	}
}
