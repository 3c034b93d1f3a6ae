/*
 * Tests the menu behaviours on scenes built by MenuScene.Build or by hand. Time advances through
 * Engine.Frame and Engine.Frames, and input is driven through Input.mousePosition,
 * Input.SetMouseButton, Input.SetKey and tk2dUIItem.Click. Assertions check exact positions,
 * colours, PlayerPrefs keys and loaded level names at chosen frame counts, so the step constants
 * are part of every expected number. The movie tests use the Effect recorder to see when each
 * scene's effect plays and how often it resets.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Managers;
using UnityEngine;
using Xunit;
using static MenuScene;

/// <summary>
/// The menu jobs, run through Engine.Frame on the objects their behaviours look up.
/// Frames of 0.125 s (0.25 s where steps are counted) keep the clock exact; drags use 1/32 s, so
/// the camera closes a quarter of the gap to its target per frame.
/// </summary>
public class MenusTests
{
	/// <summary>
	/// 0.125 and 0.25 are exact in binary floating point, so summed times such as 3.5 s and 8.25 s
	/// compare equal without a tolerance.
	/// </summary>
	const float Dt = 0.125f, Slow = 0.25f, Drag = 1f / 32;
	const string Inicio = "SpritesMoveis/Inicio", Play = Inicio + "/BotaoPlay", Back = "CameraMenu/LowerLeft/BotaoVolta";
	const string Config = "CameraMenu/UpperLeft/MenuConfig", World1 = "Mundos/SeletorMundos/world:1", World2 = "Mundos/SeletorMundos/world:2";
	const string Card1 = "Mundos/LevelCards/world:1/0:labFase01", Card2 = "Mundos/LevelCards/world:1/1:labFase02";
	/// <summary>
	/// The camera centres for the default 1200 by 800 screen: half the screen is (600, 400), and
	/// the world region starts 1000 higher.
	/// </summary>
	static readonly Vector3 MainMenu = new Vector3(600, 400, -10), Worlds = new Vector3(600, 1400, -10);

	/// <summary>The pointer at (x, 400), pressed or not, for one frame.</summary>
	static void Mouse(float x, bool held)
	{
		// y 400 is the vertical middle of the default 800-pixel screen.
		Input.mousePosition = new Vector3(x, 400, 0);
		Input.SetMouseButton(0, held);
		Engine.Frame(Drag);
	}

	/// <summary>
	/// Every camera's zoom is compared to four decimal places.
	/// </summary>
	static void Zoomed(MenuScene m, float zoom) => Assert.All(m.Cameras, c => Assert.Equal(zoom, c.ZoomFactor, 4));

	[Fact]
	public void SplashFadesOutWaitsFadesInAndLoadsTheMenu()
	{
		Reset();
		var middle = Make("MiddleCenter", Make("Splash", null, typeof(SplashController)).transform).transform;
		var fade = Make("Fade", middle, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		Make("Melvito", middle);
		Make("Fundo", middle);
		// Four frames of 0.25 s make one second; by then the fade is fully transparent and
		// autorotation allows landscape only.
		Engine.Frames(4, Slow);
		Assert.Equal(0f, fade.color.a);
		Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight && Screen.orientation == ScreenOrientation.AutoRotation);
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
		Engine.Frames(4, Slow); // the second
		Assert.Equal(0f, fade.color.a);
		// After three seconds the fade is opaque, and the level loads on the next frame.
		Engine.Frames(4, Slow);
		Assert.Equal(1f, fade.color.a);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Frame(Slow);
		Assert.Equal("SeletorFasesMundial", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuPlaysTheMovieOnceAndGoesBackFromEachState()
	{
		var m = Build();
		// The first frame puts the camera on the main menu without a tween.
		Engine.Frame(Drag);
		Assert.Equal(MainMenu, m.CameraAt); // the main menu region, at once
		// The movie button stays hidden until the movie has been seen once.
		Assert.False(m.Active(Inicio + "/BotaoMovie"));
		// 15 frames make 1.875 s, by which time the splash is hidden.
		Engine.Frames(15, Dt);
		Assert.False(m.Active("tk2dCameraBotoes/MiddleCenter/Splash"));

		// Without SawMovie, Play sets it and starts the intro, showing the movie and Back buttons.
		m.Click(Play); // the first time: the movie, then world selection
		Assert.Equal(1, PlayerPrefs.GetInt("SawMovie"));
		Assert.True(m.Active("VideoIntro") && m.Active(Inicio + "/BotaoMovie") && m.Active(Back));
		Engine.Frames(24, Dt);
		// 24 frames make 3 s; the movie region's centre is (600, -1000 + 400).
		Assert.Equal(new Vector3(600, -600, -10), m.CameraAt);
		Engine.Frames(170, Dt); // 3 s + 10 s of movie, 10 s after its stop, 1 s to world selection
		Assert.Equal(Worlds, m.CameraAt);
		// At world selection the Inicio buttons sit 350 higher, and they return to 0 when the main
		// menu comes back.
		Assert.Equal(350f, m[Inicio].localPosition.y);

		Input.SetKey(KeyCode.Escape, true);
		// Holding Escape for 9 frames, 1.125 s, goes back to the main menu and covers its
		// one-second move.
		Engine.Frames(9, Dt);
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal(MainMenu, m.CameraAt);
		Assert.Equal(0f, m[Inicio].localPosition.y);
		Assert.False(m.Active(Back) || m.Active("VideoIntro"));

		m.Click(Inicio + "/BotaoCredito");
		Assert.True(m.Active("Creditos"));
		m.Click(Back); // the credits stop (2 s), then 1 s back
		// 24 frames make 3 s, covering the 2 s stop and the 1 s move back.
		Engine.Frames(24, Dt);
		Assert.False(m.Active("Creditos") || m.Active(Back));
		Assert.Equal(MainMenu, m.CameraAt);
		// After the first viewing, the movie button plays the intro on a click.
		m.Click(Inicio + "/BotaoMovie");
		Assert.True(m.Active("VideoIntro"));
	}

	[Fact]
	public void MainMenuDragsWithinTheRegionTapsAWorldAndZoomsPerState()
	{
		var m = Build(sawMovie: true);
		Engine.Frame(Dt);
		m.Click(Play);
		// The request arrives while the camera is still moving to world selection, and it is
		// dropped, so the camera still ends at Worlds.
		m.Get<CameraMenuController>("CameraMenu").SetState(CameraMenuController.CameraStates.MainMenu); // ignored while zooming
		Engine.Frames(8, Dt);
		Assert.Equal(Worlds, m.CameraAt);
		Zoomed(m, 1f);

		// The press is over world:1, but moving 100 pixels makes it a drag, so no world is saved;
		// the camera cannot pass the region's left edge and stays at 600.
		Mouse(300, true); // on world:1, but dragged: no click, and the region's left edge holds
		Mouse(400, true);
		Mouse(400, false);
		Assert.Equal(0, PlayerPrefs.GetInt("World"));
		Assert.Equal(Worlds, m.CameraAt);

		// A press and release in place counts as a tap on world:1 and saves World as 1.
		Mouse(300, true);
		Mouse(300, false);
		Assert.Equal(1, PlayerPrefs.GetInt("World"));
		Engine.Frames(8, Dt);
		Zoomed(m, 0.8f); // level selection: a screen pixel is now 1.25 units

		Mouse(600, true);
		// A 10-pixel move stays within DragEpslon, so the camera does not move.
		Mouse(590, true); // within DragEpslon
		Assert.Equal(600f, m.CameraAt.x);
		Mouse(500, true); // the target moves 90 * 1.25, the camera a quarter of that
		// 90 screen pixels at 1.25 units each move the target 112.5; a quarter of that is 28.125,
		// so the camera is at 600 + 28.125.
		Assert.Equal(628.125f, m.CameraAt.x, 3);
		Engine.Frames(40, Drag);
		// After 40 more quarter-steps the camera has all but reached the target at 712.5.
		Assert.InRange(m.CameraAt.x, 710.5f, 712.5f);
		Mouse(-2000, true);
		Engine.Frames(60, Drag);
		// 1800 is the region's right edge at 2 × 1200, less 600.
		Assert.InRange(m.CameraAt.x, 1798f, 1800f); // the view's right edge at the region's
		Mouse(-2000, false);

		m.Click(Back);
		Engine.Frames(8, Dt);
		Zoomed(m, 1f);

		// 1024 by 768 is 4:3, narrower than 3:2, so the main menu zooms to 1.25 while level
		// selection uses 1.
		m = Build(1024, 768); // narrower than 3:2
		Zoomed(m, 1.25f);
		Engine.Frame(Dt);
		m.Get<CameraMenuController>("CameraMenu").SetState(CameraMenuController.CameraStates.LevelSelection);
		Engine.Frames(8, Dt);
		Zoomed(m, 1f);
	}

	[Fact]
	public void SettingsSlideSwitchAndSaveSoundAndLanguage()
	{
		var m = Build();
		var configs = Managers.Get<SaveManager>().Configs;
		// SFXVolume is set to 0 before the first frame, which applies it to the three effect
		// categories while Music stays at 1.
		configs["SFXVolume"] = 0f;
		Engine.Frame(Dt);
		Assert.Equal(new[] { 0f, 0f, 0f, 1f }, new[] { "Seleciona", "Objetos", "AcoesPersonagens", "Music" }.Select(AudioController.GetCategoryVolume));
		Assert.True(m.Active(Config + "/BotaoSFX/Off"));
		// The flag sprite shows the current language.
		Assert.Equal("Flag-en", m.Get<tk2dBaseSprite>(Config + "/BotaoIdioma/Sprite").CurrentSprite.name);

		var menu = m.Get<ConfigMenuController>(Config);
		// Opening turns the background collider on; after one second the menu has slid to x 50.
		m.Click(Inicio + "/BotaoConfig");
		Assert.True(menu.IsOpen && m[Config + "/BG"].collider.enabled);
		Engine.Frames(8, Dt);
		Assert.Equal(new Vector3(50, -210, 20), m[Config].localPosition);

		// Each click toggles its sound: effects go from 0 to 1 and music from 1 to 0, both saved
		// in Configs, and each Off marker follows.
		m.Click(Config + "/BotaoSFX");
		m.Click(Config + "/BotaoMusica");
		Assert.Equal(new[] { 1f, 0f }, new[] { "AcoesPersonagens", "Music" }.Select(AudioController.GetCategoryVolume));
		Assert.Equal(new object[] { 1f, 0f }, new[] { configs["SFXVolume"], configs["MusicVolume"] });
		Assert.False(m.Active(Config + "/BotaoSFX/Off"));
		Assert.True(m.Active(Config + "/BotaoMusica/Off"));

		// The language button toggles between "en" and "pt" and swaps the flag.
		m.Click(Config + "/BotaoIdioma");
		Assert.Equal("pt", PanLocManager.Instance.CurrentLanguage);
		Assert.Equal("Flag-pt", m.Get<tk2dBaseSprite>(Config + "/BotaoIdioma/Sprite").CurrentSprite.name);
		m.Click(Config + "/BotaoIdioma");
		Assert.Equal("en", PanLocManager.Instance.CurrentLanguage);

		// Clicking the background closes the menu, which slides back to x -100 and turns its
		// collider off.
		m.Click(Config + "/BG");
		Engine.Frames(8, Dt);
		Assert.Equal(new Vector3(-100, -210, 20), m[Config].localPosition);
		Assert.False(menu.IsOpen || m[Config + "/BG"].collider.enabled);
	}

	[Fact]
	public void WorldSelectionLocksSelectsOneWorldAndClears()
	{
		var m = Build(sawMovie: true);
		Engine.Frame(Dt);
		Assert.True(m.Active(World2 + "/Moveable/Locker")); // its only level is closed
		Assert.Equal(Grey, m.Get<tk2dBaseSprite>(World2 + "/Moveable").color);
		// world:1 holds the open labFase01, so it shows no lock and keeps its white tint.
		Assert.False(m.Active(World1 + "/Moveable/Locker"));
		Assert.Equal(Color.white, m.Get<tk2dBaseSprite>(World1 + "/Moveable").color);

		m.Click(Play);
		Engine.Frames(8, Dt);
		// A tap on world:2 at x 900 is ignored because the world is locked, so World stays 0.
		Mouse(900, true);
		Mouse(900, false);
		Assert.Equal(0, PlayerPrefs.GetInt("World"));
		Mouse(300, true);
		Mouse(300, false);
		Assert.Equal(1, PlayerPrefs.GetInt("World"));
		Assert.True(m.Active(World1 + "/Luz") && m.Active(World1 + "/GlowTras") && m.Active("Mundos/FundoBotoes"));
		Assert.True(m.Get<TransformPulser>(World1 + "/Moveable").IsActive);
		Assert.False(m.Get<TransformPulser>(World2 + "/Moveable").IsActive);
		// AudioController.Played shows the selected world's name was played as a sound.
		Assert.Equal(new[] { "world:1" }, AudioController.Played);
		// 12 frames make 1.5 s, by which time world:1's cards have slid to y -330, the other page
		// is hidden and the backdrop is at half alpha.
		Engine.Frames(12, Dt);
		Assert.Equal(-330f, m["Mundos/LevelCards/world:1"].localPosition.y);
		Assert.False(m.Active("Mundos/LevelCards/world:2"));
		Assert.Equal(0.5f, m.Get<tk2dBaseSprite>("Mundos/FundoBotoes").color.a);

		m.Click(Back); // to world selection, which clears
		Assert.Equal(0, PlayerPrefs.GetInt("World"));
		// Five frames, 0.625 s, fade the backdrop to 0 and turn off the glow and pulse.
		Engine.Frames(5, Dt);
		Assert.False(m.Active("Mundos/FundoBotoes") || m.Active(World1 + "/Luz") || m.Get<TransformPulser>(World1 + "/Moveable").IsActive);
		Assert.Equal(0f, m.Get<tk2dBaseSprite>("Mundos/FundoBotoes").color.a);
	}

	[Fact]
	public void LevelCardsShowTheSaveUnlockResetAndLoad()
	{
		var m = Build();
		var save = Managers.Get<SaveManager>();
		// Mask 5 has bits 0 and 2 set, so trophy sprites 0 and 2 show at alpha 1 and sprite 1 at
		// alpha 0.
		save.GetScore("labFase01").CollectibleMask = 5;
		Engine.Frame(Dt);
		var levels = Managers.Get<LevelManager>();
		Assert.Equal(new[] { "labFase01", "labFase02", "labFase03" }, new[] { 1, 2, 3 }.Select(levels.GetLevelName));
		Assert.True(m.Get<tk2dUITweenItem>(Card1).enabled && m.Get<tk2dUISoundItem>(Card1).enabled);
		Assert.Equal(new[] { 1f, 0f, 1f }, new[] { 0, 1, 2 }.Select(i => m.Get<tk2dBaseSprite>(Card1 + "/Coletaveis/" + i).color.a));
		// The closed labFase02 card has its tween and sound disabled and brown number colours, and
		// clicking it loads nothing.
		Assert.False(m.Get<tk2dUITweenItem>(Card2).enabled || m.Get<tk2dUISoundItem>(Card2).enabled);
		var number = m.Get<tk2dTextMesh>(Card2 + "/Numero");
		Assert.Equal(new[] { new Color(0.36f, 0.18f, 0.11f, 1f), new Color(0.13f, 0.07f, 0.04f, 1f) }, new[] { number.color, number.color2 });
		m.Click(Card2);
		Assert.Equal("", Application.loadedLevelName);

		// Unlock opens every level, labFase03 included, which unlocks world:2 and gives the
		// numbers the Up colour again.
		m.Click("Mundos/DemoLockAndReset/Unlock");
		Assert.True(save.IsOpen("labFase02") && save.IsOpen("labFase03") && m.Get<tk2dUITweenItem>(Card2).enabled);
		Assert.False(m.Active(World2 + "/Moveable/Locker"));
		Assert.Equal(Up, number.color);
		// Reset closes the levels again and locks world:2.
		m.Click("Mundos/DemoLockAndReset/Reset");
		Assert.False(save.IsOpen("labFase02") || m.Get<tk2dUITweenItem>(Card2).enabled);
		Assert.True(m.Active(World2 + "/Moveable/Locker"));

		var loading = m["tk2dCameraBotoes/LowerRight/TelaLoading"].gameObject;
		// Clicking an open card shows the loading screen and loads the level at once.
		m.Click(Card1);
		Assert.True(loading.activeSelf);
		Assert.Equal("labFase01", Application.loadedLevelName);
	}

	/// <summary>
	/// Records when the movie plays it and how often it is reset.
	/// </summary>
	public class Effect : MovieEffectBehaviour
	{
		/// <summary>
		/// Time.time at each Play, so a test can read when its scene's effect started.
		/// </summary>
		public List<float> Plays = new List<float>();
		public int Resets;
		public override void Play() { Plays.Add(Time.time); }
		public override void Reset() { Resets++; }
	}

	/// <summary>
	/// Builds a bare movie whose scroll the tests read from the returned CenasMovem container's
	/// localPosition.x.
	/// </summary>
	static Transform Movie(out MovieController movie, params MovieController.SceneInfo[] scenes)
	{
		var obj = new GameObject("VideoIntro");
		var container = Make("CenasMovem", obj.transform).transform;
		movie = obj.AddComponent<MovieController>();
		movie.Scenes = scenes;
		return container;
	}

	[Fact]
	public void MovieWaitsScrollsEachScenePlaysItsEffectsAndStopsBack()
	{
		Reset();
		var first = Make("Efeito1", null, typeof(Effect)).GetComponent<Effect>();
		var second = Make("Efeito2", null, typeof(Effect)).GetComponent<Effect>();
		// Scene one is 20 wide at a steady 5 per frame, with its effect 0.5 s late; scene two is
		// 30 wide, runs from 2 up to 3, and slows over its last 10.
		var scenes = Movie(out var movie,
			new MovieController.SceneInfo { Width = 20, MinSpeed = 5, MaxSpeed = 5, Effect = first, SceneEffectDelay = 0.5 },
			new MovieController.SceneInfo { Width = 30, SlowWidth = 10, MinSpeed = 2, MaxSpeed = 3, Acceleration = 0.5f, Effect = second, SceneEffectDelay = -1 });
		float done = 0;
		movie.PlayMovie(1f, () => done = Time.time);
		// 11 frames make 2.75 s, during which nothing scrolls; two frames later, at 3.25 s, scene
		// one has moved two steps of 5.
		Engine.Frames(11, Slow);
		Assert.Equal(0f, scenes.localPosition.x);
		Engine.Frames(2, Slow); // 3 s passed: scene one at 5 a frame
		Assert.Equal(-10f, scenes.localPosition.x);
		Engine.Frames(4, Slow); // scene two from 2 a frame, speeding up to 3
		Assert.Equal(-25f, scenes.localPosition.x);
		Engine.Frames(15, Slow);
		// Scene one starts scrolling at 3 s, and its 0.5 s delay puts its effect at 3.5 s.
		Assert.Equal(new[] { 3.5f }, first.Plays); // past its delay, and not again at its end
		Assert.Equal(new[] { 7.25f }, second.Plays);
		Assert.Equal(-50.5f, scenes.localPosition.x); // slowed to 1.5 over its last part
		Assert.Equal(0f, done);
		// The completion callback runs one frame after the last step, at 8.25 s.
		Engine.Frame(Slow);
		Assert.Equal(8.25f, done);

		bool stopped = false;
		// Within 30 frames, 7.5 s, the stop scrolls back to 0 and resets each played effect once.
		movie.StopMovie(() => stopped = true);
		Engine.Frames(30, Slow);
		Assert.True(stopped && scenes.localPosition.x == 0);
		Assert.Equal(new[] { 1, 1 }, new[] { first.Resets, second.Resets });

		movie.PlayMovie(1f, null); // played again after a stop, it plays its scenes again
		Engine.Frames(14, Slow);
		// 14 frames make 3.5 s: three steps of 5 after the 3 s wait.
		Assert.Equal(-15f, scenes.localPosition.x);
		movie.StopMovie(null); // resets only what this play played
		Engine.Frame(Slow);
		Assert.InRange(scenes.localPosition.x, -15f, 0f); // the scenes stop scrolling at once
		Engine.Frames(59, Slow);
		// Only the first effect played again, so it has two resets and the second still has one.
		Assert.Equal(new[] { 2, 1 }, new[] { first.Resets, second.Resets });
	}

	[Fact]
	public void MovieStopPutsEachPlayedEffectBackAlsoAfterAReplay()
	{
		Reset();
		var drop = new GameObject("CenaMaca");
		var apple = Make("Maca", Make("ObjetosMexem", drop.transform).transform).transform;
		apple.localPosition = new Vector3(0, 80, 0);
		var capture = new GameObject("CenaCaptura").transform;
		var moving = Make("ObjetosMexem", capture).transform;
		var caught = Make("Maca", moving).transform;
		caught.localPosition = new Vector3(0, 100, 0);
		Make("PosicaoMaca", moving);
		Make("ExplodeFolhas", moving, typeof(ParticleSystem));
		var trap = Make("Armadilha", Make("PersonagensPresos", moving).transform).transform;
		trap.localPosition = new Vector3(0, 50, 0);
		Make("PilhaComida", Make("ObjetosSomem", capture).transform);
		var down = Make("MoveBaixo", capture).transform;
		down.localPosition = new Vector3(0, 20, 0);
		Movie(out var movie,
			new MovieController.SceneInfo { Width = 30, MinSpeed = 0.5f, MaxSpeed = 0.5f, Effect = drop.AddComponent<AppleDropEffect>(), SceneEffectDelay = 0.3 },
			new MovieController.SceneInfo { Width = 2, MinSpeed = 1, MaxSpeed = 1, Effect = capture.gameObject.AddComponent<CaptureMiniIniMoEffect>(), SceneEffectDelay = -1 });
		for (var play = 0; play < 2; play++)
		{
			bool stopped = false;
			movie.PlayMovie(0, null);
			// Both plays run with the engine's default frame step.
			Engine.Frames(280); // 3 s, the scenes, then 0.6 s of the capture
			movie.StopMovie(() => stopped = true);
			Engine.Frames(200);
			Assert.True(stopped);
			Assert.Equal(new Vector3(0, 80, 0), apple.localPosition);
			Assert.Equal(new Vector3(0, 100, 0), caught.localPosition);
			// After each of the two plays the apple, trap and MoveBaixo are back where they
			// started.
			Assert.Equal(new[] { 50f, 20f }, new[] { trap.localPosition.y, down.localPosition.y });
		}
	}

	[Fact]
	public void EffectsDropTheAppleCaptureAndPutItAllBack()
	{
		Reset();
		var scene = new GameObject("CenaMaca");
		var apple = Make("Maca", Make("ObjetosMexem", scene.transform).transform).transform;
		apple.localPosition = new Vector3(7, 50, 3);
		var drop = scene.AddComponent<AppleDropEffect>();
		drop.Speed = 8;
		drop.DropDistance = 100;
		drop.Play();
		Engine.Frames(6, Slow); // falls 4, 16, 36, 64, 100
		Assert.Equal(new Vector3(7, -50, 3), apple.localPosition);
		drop.Reset();
		Assert.Equal(new Vector3(7, 50, 3), apple.localPosition);
		drop.Play();
		Engine.Frames(2, Slow);
		drop.Reset(); // mid-fall: the drop stops where the apple is put back
		Engine.Frames(4, Slow);
		Assert.Equal(new Vector3(7, 50, 3), apple.localPosition);

		var capture = new GameObject("CenaCaptura").transform;
		var moving = Make("ObjetosMexem", capture).transform;
		(apple = Make("Maca", moving).transform).localPosition = new Vector3(0, 100, 0);
		Make("PosicaoMaca", moving).transform.localPosition = new Vector3(100, 0, 0);
		var leaves = Make("ExplodeFolhas", moving, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		var trap = Make("Armadilha", Make("PersonagensPresos", moving).transform).transform;
		trap.localPosition = new Vector3(0, 50, 0);
		var poof = Make("ObjetosSomem", capture).transform;
		var food = Make("PilhaComida", poof).transform;
		food.localScale = new Vector3(2, 2, 1);
		var down = Make("MoveBaixo", capture).transform;
		var effect = capture.gameObject.AddComponent<CaptureMiniIniMoEffect>();
		effect.AppleDropSpeed = 8;
		// These values let the whole capture finish within the 80 frames below.
		effect.AppleDropHeight = effect.TrapDropHeight = 100;
		effect.FoodZoomSpeed = 50;
		effect.TrapMinDropSpeed = 10;

		effect.Play();
		Engine.Frames(12, Slow); // 2 s, then the drop
		Assert.Equal(Vector3.zero, apple.localPosition);
		Engine.Frames(68, Slow);
		// After 20 s the apple has reached PosicaoMaca at x 100, the food has shrunk to scale 1 or
		// less and the leaves are playing.
		Assert.True(apple.localPosition.x >= 100 && food.localScale.x <= 1 && leaves.isPlaying);
		Assert.False(poof.gameObject.activeSelf || apple.gameObject.activeSelf);
		// MoveBaixo has gone down at least the 100 drop height, and the trap has left its 50.
		Assert.True(down.localPosition.y <= -100 && trap.localPosition.y < 50);

		// Reset restores every position, scale and active state at once, MoveBaixo included to its
		// starting 0.
		effect.Reset();
		Assert.Equal(new Vector3(0, 100, 0), apple.localPosition);
		Assert.Equal(new Vector3(2, 2, 1), food.localScale);
		Assert.True(poof.gameObject.activeSelf && apple.gameObject.activeSelf);
		Assert.Equal(new[] { 50f, 0f }, new[] { trap.localPosition.y, down.localPosition.y });
	}

	[Fact]
	public void SceneButtonsAndMessagesLoadTheirScenes()
	{
		Reset();
		// Build indices: Splash 0, SeletorFasesMundial 1, labFase01 2, labFase02 3.
		Engine.Levels = new List<string> { "Splash", "SeletorFasesMundial", "labFase01", "labFase02" };
		var loads = new List<string>();
		Managers.Get<LevelManager>().LevelLoaded += loads.Add;
		Managers.Get<LevelManager>().RegisterLevel(2, "labFase02"); // the level after build index 2
		// This direct load raises no LevelLoaded, so the expected list starts with the reload
		// button's labFase01.
		Application.LoadLevel("labFase01");
		// The buttons load labFase01 again, then the next level labFase02, then the scene named
		// "Creditos", each showing its loading image.
		foreach (var mode in new[] { "reload", "next", "Creditos" })
		{
			var change = Make("Botao", null, typeof(tk2dUIItem), typeof(ChangeScene)).GetComponent<ChangeScene>();
			change.ReloadScene = mode == "reload";
			change.NextStage = mode == "next";
			change.SceneName = mode;
			change.LoadScreen = true;
			change.LoadImage = Make("TelaLoading", null);
			change.LoadImage.SetActive(false);
			Engine.Frame(Dt);
			change.GetComponent<tk2dUIItem>().Click();
			Assert.True(change.LoadImage.activeSelf);
		}

		var nova = Make("Nova", null, typeof(NovaCena)).GetComponent<NovaCena>();
		var sai = Make("Sai", null, typeof(SaiRetornaCena)).GetComponent<SaiRetornaCena>();
		// Both objects must survive the loads that their own messages start.
		Object.DontDestroyOnLoad(nova);
		Object.DontDestroyOnLoad(sai);
		nova.proximaCena = "labFase03";
		nova.faseBonus = "bonus01";
		nova.cenaRetorno = "SeletorFasesMundial";
		sai.cenaRetorna = "labFase01";
		nova.SendMessage("proxima_Cena");
		// With proximaBonus set, proxima_Cena loads faseBonus instead, and reinicia reloads the
		// current level, at that point SeletorFasesMundial.
		nova.proximaBonus = true;
		foreach (var message in new[] { "proxima_Cena", "cena_Retorno", "reinicia" })
			nova.SendMessage(message);
		sai.SendMessage("voltaCena");
		sai.SendMessage("reinicia");
		Assert.Equal(new[] { "labFase01", "labFase02", "Creditos", "labFase03", "bonus01", "SeletorFasesMundial", "SeletorFasesMundial", "labFase01", "labFase01" }, loads);
	}
}
