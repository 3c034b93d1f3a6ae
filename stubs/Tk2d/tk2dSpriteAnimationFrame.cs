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

	/// <summary>
	/// Raises the animator's event on reaching this frame even with no event text.
	/// </summary>
	public bool triggerEvent;

	/// <summary>
	/// Whether reaching this frame raises the animator's event.
	/// </summary>
	public bool HasEvent
	{
		get { return triggerEvent || !string.IsNullOrEmpty(eventInfo); }
	}
}
