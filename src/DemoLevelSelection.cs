/*
 * Sets up level cards named "id:levelName" that sit under this object. Setup registers each card
 * with the level manager and reads its saved score. It then styles the card as locked or open,
 * showing collected trophies and wiring the click that shows the loading screen and loads the
 * level.
 */
using UnityEngine;
using System;

using Assets.Scripts.Managers;
using System.Globalization;

public class DemoLevelSelection : MonoBehaviour {

	private Transform loading;

	protected Color TextUpColor;
	
	protected Color TextDownColor;

	bool first = true;
	
	// Use this for initialization
	void Start () {
		var  cameraBotoes = GameObject.Find("tk2dCameraBotoes").transform;
		loading = cameraBotoes.FindChild("LowerRight").FindChild("TelaLoading");
	}

	/// <summary>
	/// Returns true when no card is open, which includes the case where no child has a tk2dUIItem.
	/// </summary>
	public bool Setup() {
		var allLocked = true;

		foreach(Transform card in transform) {
			var worldSelection = card.GetComponent<tk2dUIItem>();
			
			if(worldSelection == null) {
				continue;
			}
			
			var data = worldSelection.name.Split(':');
			
			var levelName = data[1];
			var levelId = Convert.ToInt32(data[0]);
			
			var levelManager = Managers.Get<LevelManager>();
			
			levelManager.RegisterLevel(levelId, levelName);
			
			var saveManager = Managers.Get<SaveManager>();
			var levelScore = saveManager.GetScore(levelName);
			
			var isOpen = levelScore != null && levelScore.IsOpen;
			var trophies = card.transform.FindChild("Coletaveis");
			
			var worldNumber = card.transform.FindChild("Numero").GetComponent<tk2dTextMesh>();

			// The text colours come from the first card seen on the first call only, so the locked
			// tint applied later never replaces the stored originals.
			if(first) {
				TextUpColor = worldNumber.color;
				TextDownColor = worldNumber.color2;
				first = false;
			}

			var buttonTween = card.GetComponent<tk2dUITweenItem>();
			// Locked cards lose their press tween and click sound as well as their handler.
			buttonTween.enabled = isOpen;

			var click = card.GetComponent<tk2dUISoundItem>();
			click.enabled = isOpen;

			if(!isOpen) {
				UpdateTrophies(trophies.transform, 0);
				var downColor = TextDownColor;
				downColor.r = 0.36f;
				downColor.g = 0.18f;
				downColor.b = 0.11f;
				worldNumber.color = downColor;

				downColor = TextDownColor;
				downColor.r = 0.13f;
				downColor.g = 0.07f;
				downColor.b = 0.04f;
				worldNumber.color2 = downColor;

				worldNumber.Commit();
				
				// Removing the handler first and then adding it again keeps exactly one
				// subscription, however many times Setup runs.
				worldSelection.OnClickUIItem -= OnButtonClick;
			}
			else {
				UpdateTrophies(trophies.transform, levelScore.CollectibleMask);
				
				worldNumber.color = TextUpColor;
				worldNumber.color2 = TextDownColor;
				worldNumber.Commit();
				
				worldSelection.OnClickUIItem -= OnButtonClick;
				worldSelection.OnClickUIItem += OnButtonClick;

				allLocked = false;
			}
		}

		return allLocked;
	}
	
	
	private void UpdateTrophies(Transform container, int mask) {
		for(int i = 0; i < 3; i++) {
			// Bits 0 to 2 map to children named "0" to "2"; for example, mask 5 shows trophies 0
			// and 2 and hides trophy 1.
			var hasTrophy = ((mask & (1 << i)) != 0);
			
			var trophySprite = container.FindChild(i.ToString(CultureInfo.InvariantCulture)).GetComponent<tk2dBaseSprite>();
			
			var alpha = (hasTrophy) ? 1 : 0;
			
			var c0 = trophySprite.color;
			c0.r = alpha;
			c0.g = alpha;
			c0.b = alpha;
			c0.a = alpha;
			
			trophySprite.color = c0;
		}
	}
	
	
	
	private void OnButtonClick(tk2dUIItem tk2dUiItem) {
		if(loading != null) {
			loading.gameObject.SetActive(true);
		}

		// Loads the level by the name part after the colon in the card's name.
		Managers.Get<LevelManager>().LoadLevel(tk2dUiItem.name.Split(':')[1]);
	}
}
