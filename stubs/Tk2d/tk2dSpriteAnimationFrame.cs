// Stand-in for 2D Toolkit's tk2dSpriteAnimationFrame: one frame of a sprite animation clip.
/// <summary>
/// One frame of a clip, with an optional event.
/// </summary>
public class tk2dSpriteAnimationFrame
{
	/// <summary>
	/// Event text; non-empty raises the animator's event on reaching this frame.
	/// </summary>
	public string eventInfo = string.Empty;
}
