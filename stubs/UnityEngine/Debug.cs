// Stand-in for the Unity engine's Debug: log messages go to the console (warnings and errors to standard error).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}
}
