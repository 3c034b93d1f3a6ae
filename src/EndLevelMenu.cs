using UnityEngine;
using Assets.Scripts.Managers;

/// <summary>
/// Holds the animation prefab and level name set in the editor.
/// </summary>
public class EndLevelMenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	public GameObject AnimationPrefab;

	public string levelName;

	// Update is called once per frame
	void Update () {
	
	}
}
