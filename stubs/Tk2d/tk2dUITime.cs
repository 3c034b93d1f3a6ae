// Stand-in for 2D Toolkit's tk2dUITime: the time step of the UI.
using UnityEngine;

/// <summary>
/// UI time; follows the engine's frame time.
/// </summary>
public static class tk2dUITime
{
	/// <summary>
	/// Seconds since the last frame (Time.deltaTime).
	/// </summary>
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
