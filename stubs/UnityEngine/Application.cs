// Stand-in for the Unity engine's Application: level loading over Engine.Levels and a quit request flag.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";

		/// <summary>Index of loadedLevelName in Engine.Levels at load time, -1 when absent.</summary>
		public static int loadedLevel { get; private set; } = -1;

		public static bool isPlaying => true;

		/// <summary>Host: set by Quit.</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>Sets name and index at once; destroys roots not kept by DontDestroyOnLoad, as Destroy does.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			loadedLevel = Engine.Levels.IndexOf(name);
			Engine.UnloadScene();
		}

		public static void Quit() => QuitRequested = true;

		internal static void Reset()
		{
			loadedLevelName = "";
			loadedLevel = -1;
			QuitRequested = false;
		}
	}
}
