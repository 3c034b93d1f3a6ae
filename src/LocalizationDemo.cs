/*
 * Debug overlay that shows the current language and a button, labelled by the key "English", that
 * switches to "en".
 */
using UnityEngine;

public class LocalizationDemo : MonoBehaviour {

	#region OnGUI
	private void OnGUI()
	{
		GUI.Label(new Rect(50,50,500,30), "Current Language: "+PanLocManager.Instance.CurrentLanguage);
		if (GUI.Button(new Rect(50,120,150,25), Loc.Get("English")))
		{
			PanLocManager.Instance.CurrentLanguage = "en";
		}
	}
	#endregion
}
