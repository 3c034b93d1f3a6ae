// Stand-in for 2D Toolkit's tk2dSpriteDefinition: the name and untrimmed bounds of one sprite in a collection.
using UnityEngine;

/// <summary>
/// One sprite of a collection: its name and bounds.
/// </summary>
public class tk2dSpriteDefinition
{
	/// <summary>
	/// Name of the sprite in its collection.
	/// </summary>
	public string name = string.Empty;

	/// <summary>
	/// [0] is the bounds centre, [1] the bounds size, untrimmed (defaults: zero centre, size one).
	/// </summary>
	public Vector3[] untrimmedBoundsData = new Vector3[] { Vector3.zero, Vector3.one };
}
