// Stand-in for 2D Toolkit's tk2dSlicedSprite: a nine-sliced sprite with a size.
using UnityEngine;

/// <summary>
/// A sliced sprite stretched to <see cref="dimensions"/>.
/// </summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
	/// <summary>
	/// Size of the sprite, one by one by default.
	/// </summary>
	public Vector2 dimensions { get; set; } = new Vector2(1f, 1f);
}
