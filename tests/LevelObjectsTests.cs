/*
 * Exercises the level's scripted objects: bridge, belt, crate, elevator, candy, auto command,
 * trigger and flood activators, balloon and music. Each is built as a small hierarchy with the
 * child names the component is given, and is then stepped frame by frame. Several tests begin with
 * Scene, so the checkpoint manager exists and SetCheckpoint then LoadCheckpoint show which state
 * each object brings back. AudioController.Played lists the sounds started so far, while the
 * Playing helper counts those still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using Assets.Scripts.Managers;
using Assets.Scripts.Model;
using Greensock.Easing;
using UnityEngine;
using Xunit;

/// <summary>
/// The level objects as a level holds them, driven one Engine.Frame at a time. Frames of 0.125 s
/// keep the clock exact.
/// </summary>
public class LevelObjectsTests
{
	/// <summary>
	/// 0.125 is a power of two, so sums of frame times stay exact in float. Eight frames make one
	/// second, so 16 frames are 2 s.
	/// </summary>
	const float Dt = 0.125f;

	/// <summary>A command target that notes when it runs.</summary>
	class Recorder : MonoBehaviour, ICommand
	{
		public List<float> Times = new List<float>();
		public void Execute(object data) { Times.Add(Time.time); }
	}

	/// <summary>
	/// Resets the scene and creates the managers object. Fetching CheckpointManager once makes it
	/// exist before the objects under test are created.
	/// </summary>
	static void Scene()
	{
		TestScene.Reset();
		TestScene.Make("Managers", null, typeof(Managers));
		Managers.Get<CheckpointManager>();
	}

	/// <summary>
	/// Looked up on every use, so it always refers to the manager of the scene most recently reset.
	/// </summary>
	static CheckpointManager Checkpoints { get { return Managers.Get<CheckpointManager>(); } }

	/// <summary>
	/// Reads arguments as key, value, key, value. For example, Args("Action", "Cycle") gives one
	/// entry, Action = Cycle. A repeated key keeps its later value, and an odd count indexes past
	/// the end at pairs[i + 1].
	/// </summary>
	static Dictionary<string, object> Args(params object[] pairs)
	{
		var args = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2)
			args[(string)pairs[i]] = pairs[i + 1];
		return args;
	}

	/// <summary>
	/// Counts sounds with this id that are still playing, unlike AudioController.Played, which
	/// keeps the ids of every sound started.
	/// </summary>
	static int Playing(string id)
	{
		return AudioController.Playing.Count(a => a.audioID == id);
	}

	/// <summary>
	/// Builds two boards. Each board has an edge with a box collider, a contact point 10 to the
	/// right of that edge, a sprite, and a tiled sprite whose width is the span read by Width. The
	/// right board sits 400 from the left one. The bridge starts Opened, and IsOneSided selects the
	/// variant tested at the end.
	/// </summary>
	static BridgeControler Bridge(bool oneSided)
	{
		var root = new GameObject("Ponte");
		foreach (var side in new[] { "RampaEsquerda", "RampaDireita" })
		{
			var board = TestScene.Make(side, root.transform).transform;
			var edge = TestScene.Make("PontePonta", board, typeof(BoxCollider)).transform;
			TestScene.Make("ContactPoint", edge).transform.localPosition = new Vector3(10, 0, 0);
			TestScene.Make("PonteSprite", edge);
			TestScene.Make("PonteTiled", board, typeof(tk2dTiledSprite));
		}
		root.transform.Find("RampaDireita").localPosition = new Vector3(400, 0, 0);
		var bridge = root.AddComponent<BridgeControler>();
		bridge.StartingState = BridgeControler.BridgeStates.Opened;
		bridge.IsOneSided = oneSided;
		return bridge;
	}

	static float Width(BridgeControler bridge, string side)
	{
		// The x dimension of a board's tiled sprite, which is how far that side has grown.
		return bridge.transform.Find(side + "/PonteTiled").GetComponent<tk2dTiledSprite>().dimensions.x;
	}

	[Fact]
	public void BridgeStartsSilentlyTogglesWithSoundsAndIsRestored()
	{
		Scene();
		var bridge = Bridge(false);
		// The first frame applies StartingState without playing anything, which gives state 1 and
		// zero width.
		Engine.Frame(Dt);
		Assert.Equal(1, bridge.State);
		Assert.Equal(0, Width(bridge, "RampaEsquerda"));
		Assert.Empty(AudioController.Played);

		// Execute with no data toggles the bridge. Halfway through, at 8 of 16 frames (1 s of 2
		// s), the width is only partway and the PortaPedra sound is still running.
		bridge.Execute(null);
		Engine.Frames(8, Dt);
		Assert.InRange(Width(bridge, "RampaEsquerda"), 1, 189);
		Assert.Equal(1, Playing("PortaPedra"));
		Engine.Frames(8, Dt);
		// Boards 400 apart close 200 each, less the contact point's 10.
		var edge = bridge.transform.Find("RampaDireita/PontePonta");
		Assert.Equal(190, Width(bridge, "RampaEsquerda"));
		Assert.Equal(190, Width(bridge, "RampaDireita"));
		Assert.Equal(new Vector3(190, 0, 0), edge.localPosition);
		Assert.Equal(new Vector3(190, 19, 500), ((BoxCollider)edge.collider).size);
		// PortaPedra has stopped by the time the boards meet and Batida plays. State 0 is the
		// closed bridge.
		Assert.Equal(new[] { "PortaPedra", "Batida" }, AudioController.Played);
		Assert.Equal(0, Playing("PortaPedra"));
		Assert.Equal(0, bridge.State);

		// The checkpoint is taken while the bridge is closed. Loading it half a second into the
		// opening returns it to the saved width, leaves nothing playing and adds no second Batida.
		Checkpoints.SetCheckpoint();
		bridge.Execute(null);
		Engine.Frames(4, Dt);
		Checkpoints.LoadCheckpoint();
		Engine.Frames(16, Dt);
		Assert.Equal(190, Width(bridge, "RampaEsquerda"));
		Assert.Equal(0, Playing("PortaPedra"));
		Assert.Single(AudioController.Played, "Batida");

		// The flag stays until the next dictionary: the checkpoint then keeps StartingState.
		bridge.Execute(Args("@ignoreCheckpoint", true));
		Engine.Frames(16, Dt);
		// This second toggle closes the bridge again, yet the later save and load bring back the
		// Opened start with zero width and state 1.
		bridge.Execute(null);
		Engine.Frames(16, Dt);
		Checkpoints.SetCheckpoint();
		Checkpoints.LoadCheckpoint();
		Assert.Equal(0, Width(bridge, "RampaEsquerda"));
		Assert.Equal(1, bridge.State);

		// A one-sided bridge grows only its left board, across the whole gap. 400 minus the
		// contact point's 10 gives 390. The right board stays at 0 with its sprite hidden.
		var oneSided = Bridge(true);
		Engine.Frame(Dt);
		oneSided.Execute(null);
		Engine.Frames(16, Dt);
		Assert.Equal(390, Width(oneSided, "RampaEsquerda"));
		Assert.Equal(0, Width(oneSided, "RampaDireita"));
		Assert.False(oneSided.transform.Find("RampaDireita/PontePonta/PonteSprite").gameObject.activeSelf);
	}

	static BaggageCarouselController Belt()
	{
		// The root is tagged MovingPlatform, the tag the crate test relies on for contact.
		var root = TestScene.Make("Esteira", null, typeof(BoxCollider));
		root.tag = "MovingPlatform";
		TestScene.Make("Setas", root.transform, typeof(tk2dTiledSprite));
		TestScene.Make("Base", root.transform, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(300, 20);
		var box = TestScene.Make("Aparelho", root.transform).transform;
		var light = TestScene.Make("Luz", box, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		// Both light sprites are set in turn, so the light ends on luzVerde before the belt
		// starts.
		light.SetSprite("luzVermelha");
		light.SetSprite("luzVerde");
		foreach (var name in new[] { "Parafuso", "ColliderSobe", "ColliderDesce" })
			TestScene.Make(name, root.transform);
		return root.AddComponent<BaggageCarouselController>();
	}

	static string Light(BaggageCarouselController belt)
	{
		// The name of the light's current sprite, luzVermelha or luzVerde.
		return belt.transform.Find("Aparelho/Luz").GetComponent<tk2dSprite>().CurrentSprite.name;
	}

	[Fact]
	public void BeltEasesSpeedReportsForceLightsGreenAndCallsBack()
	{
		Scene();
		var belt = Belt();
		var forces = new List<float>();
		belt.ForceChanged += forces.Add;
		int calls = 0;
		var onComplete = new Action<object>(o => calls++);

		// ForceChanged fires once per frame while the speed changes. The first frame reports -2.5,
		// a twentieth of the roughly -50 the belt reaches after 101 frames with a red light and
		// State -1.
		Engine.Frame(Dt);
		Assert.Equal(-2.5f, forces.Single(), 3);
		Engine.Frames(100, Dt);
		Assert.Equal(101, forces.Count);
		Assert.InRange(belt.Force, -50, -49);
		Assert.Equal("luzVermelha", Light(belt));
		Assert.Equal(-1, belt.State);

		// SwitchDirection plays Esteira at once. The callback fires between 60 and 80 frames
		// later, which is 7.5 to 10 s, when the force has swung to about +50 and State is 1.
		belt.Execute(Args("Action", "SwitchDirection", "@onComplete", onComplete));
		Assert.Equal(new[] { "Esteira" }, AudioController.Played);
		Engine.Frames(60, Dt);
		Assert.Equal(0, calls);
		Engine.Frames(20, Dt);
		Assert.Equal(1, calls);
		Assert.InRange(belt.Force, 47, 50);
		Assert.Equal(1, belt.State);

		// SwitchActive begins stopping the belt. Loading the checkpoint after 30 frames (3.75 s)
		// restores IsActive and the exact saved force, and reports that force through
		// ForceChanged.
		Checkpoints.SetCheckpoint();
		float saved = belt.Force;
		belt.Execute(Args("Action", "SwitchActive"));
		Engine.Frames(30, Dt);
		Checkpoints.LoadCheckpoint();
		Assert.True(belt.IsActive);
		Assert.Equal(saved, belt.Force);
		Assert.Equal(saved, forces.Last());

		// While the belt slows, the light is still red one frame in. It turns green only after the
		// stop, when force 0 is reported, the callback runs and State becomes 0.
		belt.Execute(Args("Action", "SwitchActive", "@onComplete", onComplete));
		Engine.Frame(Dt);
		Assert.Equal("luzVermelha", Light(belt));
		Engine.Frames(100, Dt);
		Assert.Equal("luzVerde", Light(belt));
		Assert.Equal(0, forces.Last());
		Assert.Equal(2, calls);
		Assert.Equal(0, belt.State);

		// An unknown Action and null data both change nothing. There is no callback, and a stopped
		// belt sends no force reports over ten frames.
		int count = forces.Count;
		belt.Execute(Args("Action", "Nope", "@onComplete", onComplete));
		belt.Execute(null);
		Engine.Frames(10, Dt);
		Assert.Equal(2, calls);
		Assert.Equal(count, forces.Count);
	}

	[Fact]
	public void CrateFollowsBeltStopsAtZoneEdgeAndRestsOffIt()
	{
		Scene();
		var belt = Belt();
		var crate = TestScene.Make("Caixa", null, typeof(BoxCollider), typeof(CargoController)).transform;
		((BoxCollider)crate.collider).size = new Vector3(20, 20, 20);
		var zone = TestScene.Make("Zona", null, typeof(BoxCollider));
		zone.tag = "DisableForce";
		zone.transform.position = new Vector3(-100, 0, 0);
		((BoxCollider)zone.collider).size = new Vector3(40, 40, 40);
		// Twenty frames let the belt speed up before the crate is put on it.
		Engine.Frames(20, Dt);

		// Collision messages are sent by hand. On the belt the crate moves by Force × Dt per
		// frame; for example, a force of -40 would move it 5 units left each frame.
		crate.SendMessage("OnCollisionEnter", new Collision(belt.collider));
		float x = crate.position.x;
		Engine.Frame(Dt);
		Assert.Equal(belt.Force * Dt, crate.position.x - x, 3);

		// The zone's right edge is at -80: moving left, the crate halts once it passes its centre.
		crate.SendMessage("OnTriggerEnter", zone.collider);
		Engine.Frames(100, Dt);
		x = crate.position.x;
		Assert.InRange(x, -80, -70);
		// Ten more frames leave it exactly where it was, because inside the DisableForce zone the
		// belt no longer moves it.
		Engine.Frames(10, Dt);
		Assert.Equal(x, crate.position.x);

		// After leaving both the zone and the belt, the crate stays where it stopped instead of
		// moving on.
		crate.SendMessage("OnTriggerExit", zone.collider);
		crate.SendMessage("OnCollisionExit", new Collision(belt.collider));
		Engine.Frames(10, Dt);
		Assert.Equal(x, crate.position.x);
	}

	/// <summary>
	/// The root is kept inactive until every child exists, so the component's Unity start-up on
	/// SetActive(true) finds them all. The stops are made out of order: Parada2 at 200, Parada0 at
	/// 0 and Parada1 at 100. The tests expect them to be used in order of height.
	/// </summary>
	static CargoElevatorController Elevator(int initialStop)
	{
		var root = new GameObject("Elevador");
		root.SetActive(false);
		TestScene.Make("Grade", root.transform, typeof(tk2dTiledSprite));
		var platform = TestScene.Make("Plataforma", root.transform).transform;
		TestScene.Make("Carga", platform);
		TestScene.Make("GradeTopo", platform, typeof(tk2dSprite));
		var top = TestScene.Make("Topo", platform, typeof(BoxCollider)).transform;
		TestScene.Make("PlatMeio", top, typeof(tk2dTiledSprite));
		TestScene.Make("PlatEsquerda", top, typeof(tk2dSprite));
		TestScene.Make("PlatDireita", top, typeof(tk2dSprite));
		TestScene.Make("BuracoChao", root.transform, typeof(tk2dSlicedSprite));
		TestScene.Make("BuracoChaoFrente", root.transform, typeof(tk2dSlicedSprite));
		var stops = TestScene.Make("Stops", root.transform).transform;
		foreach (var y in new[] { 200, 0, 100 })
			TestScene.Make("Parada" + y / 100, stops).transform.localPosition = new Vector3(0, y, 0);
		var elevator = root.AddComponent<CargoElevatorController>();
		elevator.InitialStop = initialStop;
		root.SetActive(true);
		return elevator;
	}

	[Fact]
	public void ElevatorCyclesSortedStopsRetargetsAndIsRestored()
	{
		Scene();
		// InitialStop 1 is the 100 stop in height order. The platform and the grid height both
		// start there, so the grid follows the platform's y.
		var elevator = Elevator(1);
		var platform = elevator.transform.Find("Plataforma");
		var grid = elevator.transform.Find("Grade").GetComponent<tk2dTiledSprite>();
		Assert.Equal(100, platform.localPosition.y);
		Assert.Equal(100, grid.dimensions.y);
		Assert.Equal(1, elevator.State);

		int calls = 0;
		// Cycle from 100 to 200. Corrente plays for 13 frames. On the 14th frame (1.75 s) the
		// platform lands: Corrente stops, Batida plays from a source under the platform, and the
		// callback runs. Two frames later the position is exactly 200, and State 2 is that stop's
		// index.
		elevator.Execute(Args("Action", "Cycle", "@onComplete", new Action<object>(o => calls++)));
		Engine.Frames(13, Dt);
		Assert.Equal(new[] { "Corrente" }, AudioController.Played);
		Assert.Equal(0, calls);
		Engine.Frame(Dt);
		Assert.Equal(new[] { "Corrente", "Batida" }, AudioController.Played);
		Assert.Equal(0, Playing("Corrente"));
		Assert.Same(platform, AudioController.Playing.Last().transform.parent);
		Assert.Equal(1, calls);
		Engine.Frames(2, Dt);
		Assert.Equal(200, platform.localPosition.y);
		Assert.Equal(200, grid.dimensions.y);
		Assert.Equal(2, elevator.State);

		// Cycling from the top stop wraps around to the lowest stop, 0, where the checkpoint is
		// taken.
		elevator.Execute(Args("Action", "Cycle"));
		Engine.Frames(16, Dt);
		Assert.Equal(0, platform.localPosition.y);
		Assert.Equal(0, grid.dimensions.y);
		Checkpoints.SetCheckpoint();

		// A Cycle during a move changes the target at once: Batida ends the current leg and
		// Corrente starts again. The move from 0 heads for 100, so the new target is 200. Over its
		// 16 frames the new leg eases from the position it had when interrupted, so the halfway
		// point after 8 frames is from + (200 − from) × getRatio(0.5).
		elevator.Execute(Args("Action", "Cycle"));
		Engine.Frames(8, Dt);
		float from = platform.localPosition.y;
		int played = AudioController.Played.Count;
		elevator.Execute(Args("Action", "Cycle"));
		Assert.Equal(new[] { "Batida", "Corrente" }, AudioController.Played.Skip(played));
		Engine.Frames(8, Dt);
		var inOut = new CustomBounceInOut(0, 0, 0.25, 0, 0, 0.026);
		Assert.Equal(from + (200 - from) * (float)inOut.getRatio(0.5), platform.localPosition.y, 3);
		Engine.Frames(8, Dt);
		Assert.Equal(200, platform.localPosition.y);

		// Loading returns the platform to the saved stop, 0, and State 0 at once, with no frames
		// run.
		Checkpoints.LoadCheckpoint();
		Assert.Equal(0, platform.localPosition.y);
		Assert.Equal(0, elevator.State);

		// Without an Action it cycles too; the flag makes the checkpoint keep InitialStop.
		elevator.Execute(Args("@ignoreCheckpoint", true));
		Engine.Frames(16, Dt);
		// Two cycles from 0 reach 200, yet the save and load afterwards bring back InitialStop:
		// 100 and State 1.
		elevator.Execute(Args("@ignoreCheckpoint", true));
		Engine.Frames(16, Dt);
		Assert.Equal(200, platform.localPosition.y);
		Checkpoints.SetCheckpoint();
		Checkpoints.LoadCheckpoint();
		Assert.Equal(100, platform.localPosition.y);
		Assert.Equal(1, elevator.State);
	}

	[Fact]
	public void CandyIsEatenByACharacterAndRestored()
	{
		TestScene.Reset();
		// LevelScene supplies ground and character colliders to touch the candy with, and the game
		// menu the candy registers in.
		var scene = LevelScene.Build();
		var obj = TestScene.Make("Doce", null, typeof(BoxCollider), typeof(tk2dSprite), typeof(TransformPulser));
		TestScene.Make("particula", obj.transform, typeof(ParticleSystem));
		var light = TestScene.Make("Luz", obj.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		light.color = new Color(1, 1, 1, 0.5f);
		light.gameObject.AddComponent<ColorPulser>();
		var candy = obj.AddComponent<CandyController>();
		Engine.Frame(Dt);
		Assert.Equal("Lollypop", candy.Sprite.CurrentSprite.name);
		Assert.Contains(candy, scene.GameMenu.Candies);
		Checkpoints.SetCheckpoint();

		// Ground contact is ignored. A character's collider plays Coletavel, starts the particles
		// and disables the candy's collider within the same call.
		candy.SendMessage("OnTriggerEnter", scene.Ground.collider);
		Assert.Empty(AudioController.Played);
		candy.SendMessage("OnTriggerEnter", scene.Mini.collider);
		Assert.Equal(new[] { "Coletavel" }, AudioController.Played);
		Assert.True(obj.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(candy.collider.enabled);
		// The fade takes 8 frames, one second: the candy is partly transparent after one frame and
		// gone after eight. The light fades out with it, and the scale ends at one.
		Engine.Frame(Dt);
		Assert.InRange(candy.Sprite.color.a, 0.1f, 0.9f);
		Engine.Frames(7, Dt);
		Assert.Equal(0, candy.Sprite.color.a);
		Assert.Equal(0, light.color.a);
		Assert.Equal(Vector3.one, obj.transform.localScale);
		Assert.Equal(1, candy.State);

		// One frame after loading, the uneaten candy is back: it is opaque, its light is visible,
		// its collider is on and State is 0.
		Checkpoints.LoadCheckpoint();
		Engine.Frame(Dt);
		Assert.Equal(1, candy.Sprite.color.a);
		Assert.True(light.color.a > 0);
		Assert.True(candy.collider.enabled);
		Assert.Equal(0, candy.State);

		// Eaten by another character and saved four frames into the fade, the candy stays eaten
		// after loading. The fade completes, and State stays 1.
		candy.SendMessage("OnTriggerEnter", scene.Ini.collider);
		Engine.Frames(4, Dt);
		Checkpoints.SetCheckpoint();
		Checkpoints.LoadCheckpoint();
		Engine.Frames(4, Dt);
		Assert.Equal(0, candy.Sprite.color.a);
		Assert.Equal(0, light.color.a);
		Assert.False(candy.collider.enabled);
		Assert.Equal(1, candy.State);
	}

	[Fact]
	public void AutoCommandRunsTargetsEveryIntervalWithinVariation()
	{
		Scene();
		var first = TestScene.Make("A", null, typeof(Recorder)).GetComponent<Recorder>();
		var second = TestScene.Make("B", null, typeof(Recorder)).GetComponent<Recorder>();
		// The object is kept inactive until Target, Targets and the timing are set, so the
		// controller starts with its final values.
		var obj = new GameObject("Auto");
		obj.SetActive(false);
		var auto = obj.AddComponent<AutoCommandController>();
		auto.Target = first.transform;
		// Targets include an empty object with no command. The two recorders still get identical
		// run times, and the empty target causes no error.
		auto.Targets = new[] { TestScene.Make("Nada").transform, second.transform };
		auto.ExecutionInterval = 1;
		auto.PercentageVariation = 0.5f;
		obj.SetActive(true);

		// 400 frames of 0.05 s make 20 s. An interval of 1 varied by 0.5 allows gaps of 0.5 to 1.5
		// s, so 20 / 1.5 ≈ 13 to 20 / 0.5 = 40 runs. The gap range is widened by 0.05 on each side
		// for frame rounding.
		Engine.Frames(400, 0.05f);
		Assert.Equal(first.Times, second.Times);
		Assert.InRange(first.Times.Count, 13, 40);
		// The first gap is counted from time 0, so the first run must also fall within the varied
		// interval.
		var gaps = first.Times.Zip(first.Times.Skip(1), (a, b) => b - a).Prepend(first.Times[0]);
		Assert.All(gaps, gap => Assert.InRange(gap, 0.45f, 1.55f));
	}

	static BalloonController Balloon(params BalloonEntry[] entries)
	{
		// A tappable root with a collider and a UI item. Its Balao sprite holds the text mesh, and
		// Shown reads whether Balao is active.
		var obj = TestScene.Make("Tutorial", null, typeof(BoxCollider), typeof(tk2dUIItem));
		var balao = TestScene.Make("Balao", obj.transform, typeof(tk2dSlicedSprite));
		TestScene.Make("Texto", balao.transform, typeof(tk2dTextMesh));
		var balloon = obj.AddComponent<BalloonController>();
		balloon.Entries = entries;
		return balloon;
	}

	static BalloonEntry Entry(Weights target, string key, float timeout)
	{
		return new BalloonEntry { Target = target, LocalizationKey = key, Timeout = timeout };
	}

	static bool Shown(BalloonController balloon)
	{
		return balloon.transform.Find("Balao").gameObject.activeSelf;
	}

	[Fact]
	public void TriggerBalloonAndFloodActivatorsPassTheirColliders()
	{
		TestScene.Reset();
		var scene = LevelScene.Build();
		var balloon = Balloon(Entry(Weights.Mini, "_tutor_ponte", 0));
		var activator = TestScene.Make("Ativador", null, typeof(BoxCollider), typeof(BalloonActivator)).GetComponent<BalloonActivator>();
		activator.TargetCharacters = Weights.Mini | Weights.Ini;
		activator.TargetBalloon = balloon.transform;
		var trigger = TestScene.Make("Gatilho", null, typeof(BoxCollider), typeof(TriggerActivator)).GetComponent<TriggerActivator>();
		var log = new List<string>();
		trigger.TriggerEnter += (t, c) => log.Add("enter " + c.name);
		trigger.TriggerStay += (t, c) => log.Add("stay " + c.name);
		trigger.TriggerExit += (t, c) => log.Add("exit " + c.name);
		var blocker = TestScene.Make("Bloqueio", null, typeof(BoxCollider));
		blocker.tag = "DisableTriggerActivator";
		Engine.Frame(Dt);

		// Repeated enters for a collider already inside raise nothing new. While the
		// DisableTriggerActivator collider is inside, Ini's enter and stay raise nothing. Once it
		// leaves, Ini's next enter and exit pass through. Deactivating Mini counts as Mini's exit.
		trigger.SendMessage("OnTriggerEnter", scene.Mini.collider);
		trigger.SendMessage("OnTriggerEnter", scene.Mini.collider);
		trigger.SendMessage("OnTriggerStay", scene.Mini.collider);
		trigger.SendMessage("OnTriggerEnter", blocker.collider);
		trigger.SendMessage("OnTriggerEnter", scene.Ini.collider);
		trigger.SendMessage("OnTriggerStay", scene.Ini.collider);
		trigger.SendMessage("OnTriggerExit", blocker.collider);
		trigger.SendMessage("OnTriggerEnter", scene.Ini.collider);
		trigger.SendMessage("OnTriggerExit", scene.Ini.collider);
		scene.Mini.gameObject.SetActive(false);
		scene.Mini.gameObject.SetActive(true);
		Assert.Equal(new[] { "enter Mini", "stay Mini", "enter Ini", "exit Ini", "exit Mini" }, log);

		// With Mini | Ini as the target, the balloon stays hidden until both are inside at once.
		// It appears only when Mini comes back while Ini is in. A character outside the flags
		// changes nothing.
		activator.SendMessage("OnTriggerEnter", scene.Mini.collider);
		activator.SendMessage("OnTriggerEnter", scene.Mo.collider);
		activator.SendMessage("OnTriggerExit", scene.Mini.collider);
		activator.SendMessage("OnTriggerEnter", scene.Ini.collider);
		Assert.False(Shown(balloon));
		activator.SendMessage("OnTriggerEnter", scene.Mini.collider);
		Assert.True(Shown(balloon));

		// Only a collider tagged FloodEffect that also carries FloodTriggerController is passed
		// on. The untagged controller and the bare tagged collider raise no events.
		var flood = TestScene.Make("Inundacao", null, typeof(BoxCollider), typeof(FloodTriggerActivator)).GetComponent<FloodTriggerActivator>();
		var passed = new List<string>();
		flood.TriggerEnter += f => passed.Add("enter " + f.name);
		flood.TriggerExit += f => passed.Add("exit " + f.name);
		var water = TestScene.Make("Agua", null, typeof(BoxCollider), typeof(FloodTriggerController));
		var bare = TestScene.Make("Vazio", null, typeof(BoxCollider));
		var untagged = TestScene.Make("Outro", null, typeof(BoxCollider), typeof(FloodTriggerController));
		water.tag = bare.tag = "FloodEffect";
		foreach (var other in new[] { untagged, bare, water })
		{
			flood.SendMessage("OnTriggerEnter", other.collider);
			flood.SendMessage("OnTriggerExit", other.collider);
		}
		Assert.Equal(new[] { "enter Agua", "exit Agua" }, passed);
	}

	/// <summary>
	/// Presses at from, moves to to, releases, and then fires the UI item's Click. When from and to
	/// differ, the press is a drag, and the balloon test shows a drag does not advance or hide the
	/// balloon.
	/// </summary>
	static void Click(BalloonController balloon, Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		Input.SetMouseButton(0, true);
		Engine.Frame(Dt);
		Input.mousePosition = to;
		Engine.Frame(Dt);
		Input.SetMouseButton(0, false);
		Engine.Frame(Dt);
		balloon.GetComponent<tk2dUIItem>().Click();
	}

	[Fact]
	public void BalloonPagesLocalizedEntriesThenRunsItsCommandOnce()
	{
		TestScene.Reset();
		var scene = LevelScene.Build();
		typeof(Loc).GetField("i", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, PanLocManager.Instance);
		var command = TestScene.Make("Comando", null, typeof(Recorder)).GetComponent<Recorder>();
		var balloon = Balloon(Entry(Weights.Mini, "_tutor_ponte", 2), Entry(Weights.Ini, "uma\nduas", 1));
		balloon.TargetCommand = command.transform;
		var text = balloon.transform.Find("Balao/Texto").GetComponent<tk2dTextMesh>();
		var sprite = balloon.transform.Find("Balao").GetComponent<tk2dSlicedSprite>();
		Engine.Frame(Dt);
		int hides = 0;
		balloon.OnHide += () => hides++;
		Assert.False(Shown(balloon));

		// The first entry targets Mini. The balloon moves under that character's BalloonContainer
		// at z 0, sizes its sprite to the text, and updates the text when the language changes.
		balloon.ShowBalloon();
		Engine.Frame(Dt);
		Assert.True(Shown(balloon));
		Assert.Equal("Make a bridge for your friends.", text.text);
		Assert.Equal(new Vector2(280, 55), sprite.dimensions);
		Assert.Same(scene.Mini.BalloonContainer, balloon.transform.parent);
		var above = scene.Mini.BalloonContainer.position;
		Assert.Equal(new Vector3(above.x, above.y, 0), balloon.transform.position);
		PanLocManager.Instance.CurrentLanguage = "pt";
		Assert.Equal("Faça uma ponte para os seus amigos.", text.text);

		// The dragged click changes nothing, and the first entry's 2 s timeout advances it
		// instead: 1 frame after showing, 3 inside Click and 12 here make 16 frames, 2 s.
		Click(balloon, new Vector3(900, 700, 0), new Vector3(800, 700, 0));
		Assert.Equal("Faça uma ponte para os seus amigos.", text.text);
		Engine.Frames(12, Dt);
		Assert.Equal("uma\nduas", text.text);
		// The second entry is shown as written, and its two lines raise the height from 55 to 75.
		// The balloon moves under Ini's container.
		Assert.Equal(new Vector2(280, 75), sprite.dimensions);
		Assert.Equal(new Vector3(-135, 39, -15), text.transform.localPosition);
		Assert.Same(scene.Ini.BalloonContainer, balloon.transform.parent);

		// A tap before the last entry's timeout hides it; the timeout must not run it again.
		Click(balloon, new Vector3(900, 700, 0), new Vector3(900, 700, 0));
		Assert.False(Shown(balloon));
		Assert.False(balloon.collider.enabled);
		Assert.Single(command.Times);
		Assert.Equal(1, hides);
		Engine.Frames(16, Dt);
		Assert.Single(command.Times);
		Assert.Equal(1, hides);
	}

	[Fact]
	public void MusicPlaysItsClipAtFullGlobalVolume()
	{
		TestScene.Reset();
		AudioController.SetGlobalVolume(0.2f);
		TestScene.Make("Musica", null, typeof(Musicas)).GetComponent<Musicas>().nomeClip = "Tema";
		Engine.Frame(Dt);
		Assert.Equal("Tema", AudioController.CurrentMusic);
		Assert.Equal(1f, AudioController.GlobalVolume);
	}
}
