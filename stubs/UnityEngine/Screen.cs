// Stand-in for the Unity engine's Screen: a settable pixel size (default 1024x768) and orientation flags.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Settable here; Unity's Screen.width and height are read-only.
		/// </summary>
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }

		internal static void Reset()
		{
			width = 1024;
			height = 768;
			orientation = ScreenOrientation.LandscapeLeft;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = false;
		}
	}
}
