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
	/// Whether a clip is playing.
	/// </summary>
	public bool Playing { get; private set; }

	/// <summary>
	/// Plays the library clip with this name from its first frame; an unknown name does nothing.
	/// </summary>
	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = Library.Find(c => c.name == name);
		if (clip == null)
		{
			return;
		}
		CurrentClip = clip;
		Playing = true;
		clipTime = 0f;
		shownFrames = 0;
		playCount++;
	}

	private void Update()
	{
		if (!Playing)
		{
			return;
		}
		tk2dSpriteAnimationClip clip = CurrentClip;
		int count = clip.frames.Length;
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
			if (!string.IsNullOrEmpty(clip.frames[index].eventInfo) && AnimationEventTriggered != null)
			{
				AnimationEventTriggered(this, clip, index);
				// A handler that plays another clip ends this one's frames.
				if (play != playCount)
				{
					return;
				}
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
}
