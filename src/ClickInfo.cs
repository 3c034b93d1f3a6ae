using UnityEngine;

/// <summary>
/// A press and its release, in screen points; IsDragged when the pointer moved between them.
/// </summary>
public class ClickInfo
{
			public ClickInfo(Vector3 pressPosition, Vector3 releasePosition, bool isDragged)
			{
						PressPosition = pressPosition;
						ReleasePosition = releasePosition;
						IsDragged = isDragged;
			}

			public Vector3 PressPosition { get; private set; }
			public Vector3 ReleasePosition { get; private set; }
			public bool IsDragged { get; private set; }
}
