/*
 * On OnClick, sets the manager's language to TargetLanguage; an empty value clears all
 * translations.
 */
using UnityEngine;

public class SwitchLanguage : MonoBehaviour
{
	public string TargetLanguage;
	#region ButtonClick

	private void OnClick()
	{
		PanLocManager.Instance.CurrentLanguage = TargetLanguage;
	}

	#endregion
}
