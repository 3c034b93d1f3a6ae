using UnityEngine;

/// <summary>
/// Inspector hint: the flags enum field is edited as a mask; the bool says whether the
/// inspector may also offer the combined values.
/// </summary>
public class EnumMaskAttribute : PropertyAttribute
{
	public readonly bool ShowCombined;

	public EnumMaskAttribute(bool showCombined = true)
	{
		ShowCombined = showCombined;
	}
}
