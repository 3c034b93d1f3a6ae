/*
 * Runs the slide-in settings panel, with toggles for music volume, sound-effect volume, and the
 * language (English or Portuguese). Opening and closing tween the panel between two local
 * positions. The isOpening and isClosing flags drop repeated requests, and each call clears the
 * opposite flag so one action can interrupt the other. Volume changes go to the audio categories
 * and are also written into the save manager's Configs dictionary, which Start reads back with a
 * default of 1.
 */
using UnityEngine;

using Greensock;
using Greensock.Easing;
using Greensock.Core;
using System;

using Assets.Scripts.Managers;

public class ConfigMenuController : MiniIniMoBehaviour {
	private Transform bg;

	bool isClosing = false;
	bool isOpening = false;

	public bool IsOpen = false;

	private tk2dUIItem sfxButton;

	private tk2dUIItem musicButton;

	private tk2dUIItem languageButton;

	private SaveManager saveManager;

	Transform musicOffIndicator;

	Transform sfxOffIndicator;

	private tk2dBaseSprite flagSprite;

	private void Awake() {
		Managers.RegisterManagers();

		saveManager = Managers.Get<SaveManager>();

		bg = transform.FindChild("BG");
		// The background only has its collider enabled while the panel is open, so tapping outside
		// the buttons closes it.
		bg.GetComponent<tk2dUIItem>().OnClick += CloseMenu;

		sfxButton = transform.FindChild("BotaoSFX").GetComponent<tk2dUIItem>();
		sfxOffIndicator = sfxButton.transform.FindChild("Off");
		sfxButton.OnClick += OnSfxButtonClick;



		musicButton = transform.FindChild("BotaoMusica").GetComponent<tk2dUIItem>();
		musicOffIndicator = musicButton.transform.FindChild("Off");
		musicButton.OnClick += OnMusicButtonClick;

		languageButton = transform.FindChild("BotaoIdioma").GetComponent<tk2dUIItem>();
		languageButton.OnClick += OnLanguageButtonClick;

		flagSprite = languageButton.transform.FindChild("Sprite").GetComponent<tk2dBaseSprite>();

		IsOpen = false;

		// Snaps the panel to its closed position with a zero-length tween.
		CloseMenu(0);
	}

	void Start() {
		var sfxVol = Convert.ToSingle(saveManager.Configs.GetIfContains("SFXVolume", 1));

		
		SetSfxVolume(sfxVol);
		// The "Off" marker is shown only for an exact zero volume.
		sfxOffIndicator.gameObject.SetActive(sfxVol == 0);

		var musicVol = Convert.ToSingle(saveManager.Configs.GetIfContains("MusicVolume", 1));
		
		SetMusicVolume(musicVol);
		musicOffIndicator.gameObject.SetActive(musicVol == 0);
		
		var lang = PanLocManager.Instance.CurrentLanguage;

		flagSprite.SetSprite("Flag-" + lang);
	}

	void LateUpdate () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			CloseMenu();
		}
	}

	void OnLanguageButtonClick () {
		var lang = PanLocManager.Instance.CurrentLanguage;
		
		// Any language other than "en" switches to "en"; the flag sprite name is "Flag-" plus the
		// language code.
		lang = lang == "en" ? "pt" : "en";
		
		PanLocManager.Instance.CurrentLanguage = lang;
		flagSprite.SetSprite("Flag-" + lang);
	}

	void OnMusicButtonClick () {
		var currentVol = AudioController.GetCategoryVolume("Music");
		// Any non-zero volume counts as on, so a saved 0.5 toggles to 0 and then to 1.
		var newVol = currentVol == 0 ? 1 : 0;

		SetMusicVolume(newVol);
		musicOffIndicator.gameObject.SetActive(newVol == 0);
	}

	void OnSfxButtonClick() {
		var currentVol = AudioController.GetCategoryVolume("Objetos");
		var newVol = currentVol == 0 ? 1 : 0;
		
		SetSfxVolume(newVol);
		sfxOffIndicator.gameObject.SetActive(newVol == 0);
	}

	void SetSfxVolume(float sfxVol) {
		AudioController.SetCategoryVolume("Seleciona", sfxVol);
		AudioController.SetCategoryVolume("Objetos", sfxVol);
		AudioController.SetCategoryVolume("AcoesPersonagens", sfxVol);

		// Adds or overwrites the entry, so repeated calls never add a duplicate key.
		if(!saveManager.Configs.ContainsKey("SFXVolume")) {
			saveManager.Configs.Add("SFXVolume", sfxVol);
		}
		else {
			saveManager.Configs["SFXVolume"] = sfxVol;
		}
	}

	void SetMusicVolume(float musicVol) {
		AudioController.SetCategoryVolume("Music", musicVol);

		if(!saveManager.Configs.ContainsKey("MusicVolume")) {
			saveManager.Configs.Add("MusicVolume", musicVol);
		}
		else {
			saveManager.Configs["MusicVolume"] = musicVol;
		}
	}

	public void CloseMenu() {
		CloseMenu(1);
	}

	public void CloseMenu(float time) {
		if(isClosing) {
			return;
		}

		KillAllTweens();

		To(transform, time, new { localPosition = new Vector3(-100, -210, 20), onComplete = new Action<object>((p) => {
			// IsOpen only becomes false once the slide finishes, so camera input stays blocked
			// until the panel is fully away.
			isClosing = false;
			IsOpen = false;
			bg.collider.enabled = false;
		}) });

		isClosing = true;
		isOpening = false;
	}

	public void OpenMenu() {
		if(isOpening) {
			return;
		}

		KillAllTweens();

		To(transform, 1, new { localPosition = new Vector3(50, -210, 20), onComplete = new Action<object>((p) => {
			isOpening = false;
		}) });

		// IsOpen turns true at once, before the slide-in finishes.
		bg.collider.enabled = true;
		IsOpen = true;
		isOpening = true;
		isClosing = false;
	}
}
