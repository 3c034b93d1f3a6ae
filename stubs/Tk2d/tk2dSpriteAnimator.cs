// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips frame by frame, raising frame events and completion.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips from <see cref="Library"/>, advancing in Update by Time.deltaTime at the clip's fps.
/// Each frame reached that has an event raises <see cref="AnimationEventTriggered"/>; a clip that does not loop stops after its last frame and raises <see cref="AnimationCompleted"/>.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>
	/// The clips this animator can play, filled by the host.
	/// </summary>
	public List<tk2dSpriteAnimationClip> Library = new List<tk2dSpriteAnimationClip>();

	/// <summary>
	/// Raised when a frame with an event is reached: animator, clip, frame index.
	/// </summary>
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	/// <summary>
	/// Raised when a clip that does not loop has played its last frame.
	/// </summary>
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private float clipTime;
	private int shownFrames;
	private int playCount;

	/// <summary>
	/// The clip last played (kept after it stops).
	/// </summary>
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }

	/// <summary>
	/// Index of the frame shown, -1 before the first Update of a clip.
	/// </summary>
	public int CurrentFrame { get; private set; }

	/// <summary>
	/// Whether a clip is playing.
	/// </summary>
	public bool Playing { get; private set; }

	/// <summary>
	/// Same as <see cref="Playing"/>.
	/// </summary>
	public bool IsPlaying()
	{
		return Playing;
	}

	/// <summary>
	/// Whether the clip with this name is playing.
	/// </summary>
	public bool IsPlaying(string name)
	{
		return Playing && CurrentClip != null && CurrentClip.name == name;
	}

	/// <summary>
	/// Whether this clip is playing.
	/// </summary>
	public bool IsPlaying(tk2dSpriteAnimationClip clip)
	{
		return Playing && CurrentClip == clip;
	}

	/// <summary>
	/// The library clip with this name, or null.
	/// </summary>
	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return Library.Find(c => c != null && c.name == name);
	}

	/// <summary>
	/// Plays the library clip with this name; an unknown name does nothing.
	/// </summary>
	public void Play(string name)
	{
		Play(GetClipByName(name));
	}

	/// <summary>
	/// Plays the clip from its first frame, unless it is already playing (then it goes on).
	/// </summary>
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null || (Playing && CurrentClip == clip))
		{
			return;
		}
		CurrentClip = clip;
		Playing = true;
		clipTime = 0f;
		shownFrames = 0;
		CurrentFrame = -1;
		playCount++;
	}

	/// <summary>
	/// Stops where it is, raising nothing.
	/// </summary>
	public void Stop()
	{
		Playing = false;
	}

	private void Update()
	{
		if (!Playing)
		{
			return;
		}
		tk2dSpriteAnimationClip clip = CurrentClip;
		int count = clip.frames.Length;
		if (count == 0)
		{
			Playing = false;
			return;
		}
		int play = playCount;
		clipTime += Time.deltaTime * clip.fps;
		// Frames reached so far: the first at time 0, then one per 1/fps seconds.
		int reached = (int)Math.Floor(clipTime) + 1;
		if (!clip.looping && reached > count)
		{
			reached = count;
		}
		while (shownFrames < reached)
		{
			int index = shownFrames % count;
			shownFrames++;
			ReachFrame(clip, index);
			if (play != playCount || !Playing)
			{
				return;
			}
		}
		if (!clip.looping && clipTime >= count)
		{
			Playing = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, clip);
			}
		}
	}

	private void ReachFrame(tk2dSpriteAnimationClip clip, int index)
	{
		CurrentFrame = index;
		if (clip.frames[index].HasEvent && AnimationEventTriggered != null)
		{
			AnimationEventTriggered(this, clip, index);
		}
	}
}
