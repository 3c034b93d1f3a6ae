using UnityEngine;

using Assets.Scripts.Managers;

/// <summary>
/// Empty menu behaviour.
/// </summary>
public class MenuDemo : MiniIniMoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
