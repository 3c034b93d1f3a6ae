// Stand-in for the Unity engine's Time: game time advanced by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Seconds of scaled game time since the start (or Engine.Reset).</summary>
		public static float time { get; internal set; }

		/// <summary>The scaled length of the current frame.</summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
		}
	}
}
