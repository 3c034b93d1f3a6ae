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
	/// Whether it is still in <see cref="AudioController.Playing"/>.
	/// </summary>
	public bool IsPlaying()
	{
		return AudioController.Playing.Contains(this);
	}

	/// <summary>
	/// Stops it: removes it from <see cref="AudioController.Playing"/>.
	/// </summary>
	public void Stop()
	{
		AudioController.Playing.Remove(this);
	}
}
