// Stand-in for 2D Toolkit's tk2dCamera: a pixel-perfect camera with a native resolution and a zoom factor.
using UnityEngine;

/// <summary>
/// One world unit is one native pixel at zoom 1; zooming in shows fewer units.
/// </summary>
public class tk2dCamera : MonoBehaviour
{
	/// <summary>
	/// Width the game was authored for, in pixels (world units at zoom 1).
	/// </summary>
	public int nativeResolutionWidth = 1024;

	/// <summary>
	/// Height the game was authored for, in pixels (world units at zoom 1).
	/// </summary>
	public int nativeResolutionHeight = 768;

	/// <summary>
	/// Zoom; 2 shows half the world width and height.
	/// </summary>
	public float ZoomFactor { get; set; } = 1f;

	/// <summary>
	/// Size of the screen rendered to, in pixels.
	/// </summary>
	public Vector2 TargetResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	/// <summary>
	/// Size of the visible world in units: the native resolution divided by the zoom.
	/// </summary>
	public Vector2 ScaledResolution
	{
		get { return new Vector2(nativeResolutionWidth / ZoomFactor, nativeResolutionHeight / ZoomFactor); }
	}

	/// <summary>
	/// The visible world rect, centred on the camera's position, of size <see cref="ScaledResolution"/>.
	/// </summary>
	public Rect ScreenExtents
	{
		get
		{
			Vector2 size = ScaledResolution;
			Vector3 position = transform.position;
			return new Rect(position.x - size.x * 0.5f, position.y - size.y * 0.5f, size.x, size.y);
		}
	}
}
