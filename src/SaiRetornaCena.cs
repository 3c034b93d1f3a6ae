/*
 * Handles Escape each frame: with encerra set, holding it quits the application, and with retorna
 * set, a press toggles the pause menu.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class SaiRetornaCena : MonoBehaviour {

	public bool encerra;
	public bool retorna;

    public string cenaRetorna = string.Empty;

    void voltaCena()
    {
		Managers.Get<LevelManager>().LoadLevel( cenaRetorna);
    }

    void reinicia()
    {
		Managers.Get<LevelManager>().LoadLevel( Application.loadedLevelName);
    }

	void Update ()
	{
		if (encerra)
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		
		if (retorna)
		{
			// GetKeyDown fires once per press, so the menu toggles once rather than every frame
			// while the key is held.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Managers.Get<ControllerManager>().GameMenu.ToggleMenu ();
			}
		}
	}
}
