/*
 * When its tk2d UI item is clicked, loads the next scene, the current scene again, or SceneName,
 * then optionally shows a loading image.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class ChangeScene : MonoBehaviour {

	public bool ReloadScene = false;
	public bool NextStage = false;
	public string SceneName = string.Empty;
	public bool LoadScreen = false;

	public GameObject LoadImage;

	void Start ()
	{
		GetComponent<tk2dUIItem>().OnClick += delegate {
			NewScene();
		};
	}
	
	void NewScene()
	{
		if (NextStage)
		{
			string loadedLevelName = Managers.Get<LevelManager>().GetNextLevelName();
            Managers.Get<LevelManager>().LoadLevel(loadedLevelName);
		}
		// The checks are independent, so with NextStage and ReloadScene both set, two loads are
		// requested in turn.
		if (ReloadScene)
		{
			string loadedLevelName = Application.loadedLevelName;
			Managers.Get<LevelManager>().LoadLevel(loadedLevelName);
		}
		if (!NextStage && !ReloadScene)
		{
			Managers.Get<LevelManager>().LoadLevel(SceneName);
		}
		
		if (LoadScreen)
		{
			LoadImage.SetActive(true);
		}
	}
}
