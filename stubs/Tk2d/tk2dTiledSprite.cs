// Stand-in for 2D Toolkit's tk2dTiledSprite: a sprite repeated over an area.
using UnityEngine;

/// <summary>
/// A tiled sprite covering <see cref="dimensions"/>.
/// </summary>
public class tk2dTiledSprite : tk2dBaseSprite
{
	/// <summary>
	/// Size of the tiled area, one by one by default.
	/// </summary>
	public Vector2 dimensions { get; set; } = new Vector2(1f, 1f);
}
