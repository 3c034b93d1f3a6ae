/*
 * Adds demo buttons that either unlock every level card or wipe the save data, then call
 * WorldSelection.Setup to refresh the cards.
 */
using UnityEngine;

using Assets.Scripts.Managers;
using System.Text.RegularExpressions;

public class DemoLockAndReset : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.FindChild("Unlock").GetComponent<tk2dUIItem>().OnClick += LockAll;
		transform.FindChild("Reset").GetComponent<tk2dUIItem>().OnClick += ResetData;
	}

	void ResetData() {
		Managers.Get<SaveManager>().ResetSaveData();

		var container = transform.parent.FindChild("LevelCards");
		 
		var targets = new[] {
			container.FindChild("world:1"),
			container.FindChild("world:2"),
			container.FindChild("world:3")
		};

		GameObject.Find("SeletorMundos").GetComponent<WorldSelection>().Setup();
	}
	
	void LockAll() {
		var container = transform.parent.FindChild("LevelCards");
		
		var targets = new[] {
			container.FindChild("world:1"),
			container.FindChild("world:2"),
			container.FindChild("world:3")
		};

		var saveManager = Managers.Get<SaveManager>();
		
		foreach(var target in targets) {
			foreach(Transform card in target) {
				// The pattern matches any name containing a colon, because both the digits and the
				// word characters are optional.
				if(!Regex.IsMatch(card.name, @"\d*:\w*")) {
					continue;
				}
				
				var level = card.name.Split(':')[1];
				saveManager.UnlockLevel(level);
			}
		}

		// Refreshes the cards so they show their new unlocked state.
		GameObject.Find("SeletorMundos").GetComponent<WorldSelection>().Setup();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
