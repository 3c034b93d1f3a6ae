// Stand-in for 2D Toolkit's tk2dUIItem: a clickable UI element.
using System;
using UnityEngine;

/// <summary>
/// A button. There is no pointer here: the host calls <see cref="Click"/>.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
	/// <summary>
	/// Raised on a click.
	/// </summary>
	public event Action OnClick;

	/// <summary>
	/// Raised on a click, after <see cref="OnClick"/>, with this item.
	/// </summary>
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>
	/// Clicks the item: raises <see cref="OnClick"/> then <see cref="OnClickUIItem"/>.
	/// </summary>
	public void Click()
	{
		if (OnClick != null)
		{
			OnClick();
		}
		if (OnClickUIItem != null)
		{
			OnClickUIItem(this);
		}
	}
}
