// Stand-in for the audio toolkit's AudioController: plays sounds and music by id and keeps category volumes, with no sound output.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records what is played and the volumes set, for a run to read. <see cref="Reset"/> clears it all.
/// </summary>
public static class AudioController
{
	private static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	/// <summary>
	/// Audio objects playing now, oldest first; <see cref="AudioObject.Stop"/> removes one.
	/// </summary>
	public static List<AudioObject> Playing { get; } = new List<AudioObject>();

	/// <summary>
	/// Every audio id played (sounds and music), in order.
	/// </summary>
	public static List<string> Played { get; } = new List<string>();

	/// <summary>
	/// Id of the music last started by <see cref="PlayMusic"/>, or null.
	/// </summary>
	public static string CurrentMusic
	{
		get { return ReferenceEquals(music, null) ? null : music.audioID; }
	}

	/// <summary>
	/// Global volume, 1 until set.
	/// </summary>
	public static float GlobalVolume { get; private set; } = 1f;

	private static AudioObject music;

	/// <summary>
	/// Plays a sound on a new object at the root of the scene.
	/// </summary>
	public static AudioObject Play(string audioID)
	{
		return Play(audioID, null);
	}

	/// <summary>
	/// Plays a sound on a new object childed to <paramref name="parentObj"/> (at its position) when given.
	/// </summary>
	public static AudioObject Play(string audioID, Transform parentObj)
	{
		var go = new GameObject(audioID);
		if (parentObj != null)
		{
			go.transform.parent = parentObj;
			go.transform.localPosition = Vector3.zero;
		}
		AudioObject audio = go.AddComponent<AudioObject>();
		audio.audioID = audioID;
		Playing.Add(audio);
		Played.Add(audioID);
		return audio;
	}

	/// <summary>
	/// Stops the current music and plays this one.
	/// </summary>
	public static AudioObject PlayMusic(string musicName)
	{
		if (music != null)
		{
			music.Stop();
		}
		music = Play(musicName);
		return music;
	}

	/// <summary>
	/// Volume of a category, 1 until set.
	/// </summary>
	public static float GetCategoryVolume(string name)
	{
		float volume;
		return categoryVolumes.TryGetValue(name, out volume) ? volume : 1f;
	}

	/// <summary>
	/// Sets the volume of a category.
	/// </summary>
	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}

	/// <summary>
	/// Sets the global volume.
	/// </summary>
	public static void SetGlobalVolume(float volume)
	{
		GlobalVolume = volume;
	}

	/// <summary>
	/// Clears what was played, the music and all volumes (for tests).
	/// </summary>
	public static void Reset()
	{
		Playing.Clear();
		Played.Clear();
		categoryVolumes.Clear();
		music = null;
		GlobalVolume = 1f;
	}
}
