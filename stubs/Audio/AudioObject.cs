// Stand-in for the audio toolkit's AudioObject: one sound being played.
using UnityEngine;

/// <summary>
/// A sound started by <see cref="AudioController"/>; playing until stopped.
/// </summary>
public class AudioObject : MonoBehaviour
{
	/// <summary>
	/// Id of the sound.
	/// </summary>
	public string audioID { get; set; }

	/// <summary>
	/// Stops it: removes it from <see cref="AudioController.Playing"/>.
	/// </summary>
	public void Stop()
	{
		AudioController.Playing.Remove(this);
	}
}
