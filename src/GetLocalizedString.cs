/*
 * Shows the translation of a sibling PanUILocalize's Term on a GUIText. Awake caches both
 * components and translates once. Calling Localize again refreshes the text after a language
 * change.
 */
using UnityEngine;

[RequireComponent(typeof(PanUILocalize))]
[RequireComponent(typeof(GUIText))]
public class GetLocalizedString : MonoBehaviour
{
	#region Private Variables
	// Store owner GUIText component
	private GUIText _guiText;
	// Store owner PanUILocalize component
	private PanUILocalize _panUiLocalize;
	#endregion

	#region Monobehaviour Functions
	// Awake
	private void Awake()
	{
		_guiText = GetComponent<GUIText>();
		_panUiLocalize = GetComponent<PanUILocalize>();
		Localize();
	}
	#endregion
	#region Public Functions
	// Localize Text
	public void Localize()
	{
		_guiText.text = Loc.Get(_panUiLocalize.Term);
	}
	#endregion

}
