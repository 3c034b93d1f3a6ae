/*
 * Builds the main menu in code for the menu tests. Build resets the engine, sets the screen size,
 * creates the whole hierarchy and wires the fields of WorldSelection and CameraMenuController
 * before the root is activated. The returned MenuScene finds objects by path under that root with
 * its indexer and small helpers such as Click and CameraAt. Reset alone gives an empty scene whose
 * Managers object ticks the tweens.
 */
using System;
using UnityEngine;

/// <summary>
/// The menu scene with the objects its behaviours look up by name, built under an inactive root
/// so that every Awake finds all of it; the camera shows one pixel per unit. Regions: main menu at
/// (0,0), movie at (0,-1000), world selection at (0,1000) two screens wide, where the cards
/// "world:1" (labFase01, labFase02) and "world:2" (labFase03) sit at x 300 and 900, y 1400.
/// </summary>
public class MenuScene
{
	/// <summary>
	/// Grey tints each world's Locker sprite and Up colours each level card's number; the tests
	/// compare against both.
	/// </summary>
	public static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f, 1f), Up = new Color(1f, 0.9f, 0.2f, 1f);

	public GameObject Root;

	/// <summary>
	/// Paths are relative to the "Scene" root, e.g. "Mundos/SeletorMundos/world:1"; Transform.Find
	/// returns null for a wrong path, and the helpers below then throw.
	/// </summary>
	public Transform this[string path] => Root.transform.Find(path);
	public T Get<T>(string path) => this[path].GetComponent<T>();
	public bool Active(string path) => this[path].gameObject.activeSelf;
	public void Click(string path) => Get<tk2dUIItem>(path).Click();
	public Vector3 CameraAt => this["CameraMenu"].position;
	/// <summary>
	/// GetComponentsInChildren includes the CameraMenu object itself, so this gives both the menu
	/// camera and the CameraFundo camera.
	/// </summary>
	public tk2dCamera[] Cameras => this["CameraMenu"].GetComponentsInChildren<tk2dCamera>();

	/// <summary>A fresh engine with a Managers object, whose Update ticks the tweens.</summary>
	public static void Reset()
	{
		TestScene.Reset();
		Make("Managers", null, typeof(Managers));
	}

	public static GameObject Make(string name, Transform parent, params Type[] components) => TestScene.Make(name, parent, components);

	public static MenuScene Build(int width = 1200, int height = 800, bool sawMovie = false)
	{
		Reset();
		Screen.width = width;
		Screen.height = height;
		// With SawMovie set to 1, Play skips the intro movie, which the sawMovie tests rely on to
		// reach world selection in eight frames.
		if (sawMovie)
			PlayerPrefs.SetInt("SawMovie", 1);
		var r = new GameObject("Scene").transform;
		r.gameObject.SetActive(false);
		foreach (var name in new[] { "VideoIntro", "Creditos" })
		{
			var movie = Make(name, r, typeof(MovieController));
			// An empty scene list gives each movie nothing to scroll.
			movie.GetComponent<MovieController>().Scenes = new MovieController.SceneInfo[0];
			Make("CenasMovem", movie.transform);
		}
		var botoes = Make("tk2dCameraBotoes", r).transform;
		Make("Splash", Make("MiddleCenter", botoes).transform, typeof(tk2dSprite));
		Make("TelaLoading", Make("LowerRight", botoes).transform).SetActive(false);
		var inicio = Make("Inicio", Make("SpritesMoveis", r).transform).transform;
		foreach (var name in new[] { "BotaoConfig", "BotaoFace", "BotaoPlay", "BotaoMovie", "BotaoCredito" })
			Make(name, inicio, typeof(tk2dUIItem));
		Make("Engrenagem", inicio.Find("BotaoConfig"));

		var mundos = Make("Mundos", r).transform;
		var cards = Make("LevelCards", mundos).transform;
		// Cards are named "index:level"; after the first frame LevelManager.GetLevelName(index +
		// 1) returns that level, and the third world has no cards.
		var levels = new[] { new[] { "0:labFase01", "1:labFase02" }, new[] { "2:labFase03" }, new string[0] };
		for (int w = 1; w <= 3; w++)
		{
			var page = Make("world:" + w, cards, typeof(DemoLevelSelection)).transform;
			page.localPosition = new Vector3(0, 300, 0);
			foreach (var level in levels[w - 1])
			{
				var card = Make(level, page, typeof(tk2dUIItem), typeof(tk2dUITweenItem), typeof(tk2dUISoundItem)).transform;
				Make("Numero", card, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().color = Up;
				var trophies = Make("Coletaveis", card).transform;
				for (int i = 0; i < 3; i++)
					Make(i.ToString(), trophies, typeof(tk2dSprite));
			}
		}
		var demo = Make("DemoLockAndReset", mundos, typeof(DemoLockAndReset)).transform;
		Make("Unlock", demo, typeof(tk2dUIItem));
		Make("Reset", demo, typeof(tk2dUIItem));
		var worlds = Make("SeletorMundos", mundos, typeof(WorldSelection)).GetComponent<WorldSelection>();
		for (int w = 1; w <= 2; w++)
		{
			var world = Make("world:" + w, worlds.transform, typeof(tk2dUIItem), typeof(BoxCollider)).transform;
			world.position = new Vector3(w * 600 - 300, 1400, 0);
			// The 200 by 200 collider makes a pointer within 100 units of a world card's centre
			// hit it.
			world.GetComponent<BoxCollider>().size = new Vector3(200, 200, 10);
			Make("Luz", world).SetActive(false);
			Make("GlowTras", world).SetActive(false);
			var moveable = Make("Moveable", world, typeof(tk2dSprite), typeof(TransformPulser)).transform;
			Make("Locker", moveable, typeof(tk2dSprite)).GetComponent<tk2dSprite>().color = Grey;
		}
		worlds.fundoBotoes = Make("FundoBotoes", mundos, typeof(tk2dSprite));
		worlds.fundoBotoes.GetComponent<tk2dSprite>().color = new Color(0f, 0f, 0f, 0.5f);
		worlds.LevelCards = cards;

		var cam = worlds.CameraMenu = Make("CameraMenu", r, typeof(Camera), typeof(tk2dCamera)).transform;
		cam.position = new Vector3(0, 0, -10);
		cam.GetComponent<Camera>().orthographicSize = height / 2f;
		cam.GetComponent<tk2dCamera>().nativeResolutionWidth = width;
		cam.GetComponent<tk2dCamera>().nativeResolutionHeight = height;
		Make("CameraTarget", cam);
		Make("CameraFundo", cam, typeof(tk2dCamera));
		var config = Make("MenuConfig", Make("UpperLeft", cam).transform).transform;
		Make("BG", config, typeof(tk2dUIItem), typeof(BoxCollider));
		foreach (var name in new[] { "BotaoSFX", "BotaoMusica" })
			Make("Off", Make(name, config, typeof(tk2dUIItem)).transform);
		Make("Sprite", Make("BotaoIdioma", config, typeof(tk2dUIItem)).transform, typeof(tk2dSprite));
		config.gameObject.AddComponent<ConfigMenuController>();
		Make("BotaoVolta", Make("LowerLeft", cam).transform, typeof(tk2dUIItem));
		var menu = cam.gameObject.AddComponent<CameraMenuController>();
		// The main menu rect spans 1200 by 800 by default, giving the camera centre (600, 400);
		// the world rect starts at y 1000 and is two screens wide, so its leftmost view is centred
		// at (600, 1400).
		menu.MainMenuBoundaries = new Rect(0, 0, width, height);
		menu.WorldSelectionBoundaries = new Rect(0, 1000, 2 * width, height);
		menu.MovieBoundaries = new Rect(0, -1000, width, height);
		// Activation comes last, after every child and field is in place.
		r.gameObject.SetActive(true);
		return new MenuScene { Root = r.gameObject };
	}
}
