// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a named list of frames played at a rate.
/// <summary>
/// A clip: its name, frames, frames per second and whether it loops.
/// </summary>
public class tk2dSpriteAnimationClip
{
	/// <summary>
	/// Name the clip is played by.
	/// </summary>
	public string name = string.Empty;

	/// <summary>
	/// The frames in order.
	/// </summary>
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	/// <summary>
	/// Frames per second.
	/// </summary>
	public float fps = 30f;

	/// <summary>
	/// A looping clip starts over after its last frame; otherwise it stops there and completes.
	/// </summary>
	public bool looping;

	/// <summary>
	/// The frame at this index.
	/// </summary>
	public tk2dSpriteAnimationFrame GetFrame(int frame)
	{
		return frames[frame];
	}
}
