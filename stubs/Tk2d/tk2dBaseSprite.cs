// Stand-in for 2D Toolkit's tk2dBaseSprite: a sprite with colour, scale and a current sprite taken from a list of definitions.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common sprite state. The host fills <see cref="Sprites"/>; a sprite's id is its index there.
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
	private readonly tk2dSpriteDefinition blank = new tk2dSpriteDefinition();

	/// <summary>
	/// The sprite collection of this sprite, filled by the host (id = index).
	/// </summary>
	public List<tk2dSpriteDefinition> Sprites = new List<tk2dSpriteDefinition>();

	/// <summary>
	/// Tint, white by default.
	/// </summary>
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Sprite scale, one by default.
	/// </summary>
	public Vector3 scale { get; set; } = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Index of the current sprite in <see cref="Sprites"/>.
	/// </summary>
	private int spriteId;

	/// <summary>
	/// The current sprite's definition; a blank one (empty name) when the id is not in the list.
	/// </summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return spriteId >= 0 && spriteId < Sprites.Count ? Sprites[spriteId] : blank; }
	}

	/// <summary>
	/// Id of the sprite with this name, or -1 when the collection has none.
	/// </summary>
	public int GetSpriteIdByName(string name)
	{
		return Sprites.FindIndex(d => d.name == name);
	}

	/// <summary>
	/// Shows the sprite with this id.
	/// </summary>
	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	/// <summary>
	/// Shows the sprite with this name, adding it to the collection when it is not there yet.
	/// </summary>
	public void SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
		if (spriteId < 0)
		{
			Sprites.Add(new tk2dSpriteDefinition { name = spriteName });
			spriteId = Sprites.Count - 1;
		}
	}
}
