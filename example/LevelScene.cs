/*
 * Builds a level's scene in code. Build creates each object inactive, adds its components and
 * children, then activates children before parents, so each component's Awake runs with its
 * hierarchy already in place. Hero, Box, Split, Section, Info and Inactive are the small builders
 * Build calls, and Clips gives every character the same animation library. The returned scene
 * exposes the controllers and all seven characters, with only the three single heroes active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters;
using Assets.Scripts.View;
using UnityEngine;

/// <summary>
/// The objects a level's scene holds, made as the engine would load them: Managers; Controllers
/// with the five controllers; the characters' and the HUD camera; two sections, the first
/// unlocked; a ground; Mini, Ini and Mo with their buttons and clips; the grouped characters,
/// inactive. One world unit is one screen pixel.
/// </summary>
public class LevelScene
{
	public CharactersController CharactersController;
	public SectionsController SectionsController;
	public CameraController CameraController;
	public InputController InputController;
	public SkillManager SkillManager;
	public GameMenuController GameMenu;
	public Transform Ground;
	public Mini Mini;
	public Ini Ini;
	public Mo Mo;
	public MiniIni MiniIni;
	public MiniMo MiniMo;
	public IniMo IniMo;
	public MiniIniMo MiniIniMo;

	/// <summary>
	/// The ground's top; the characters stand on it.
	/// </summary>
	public const float GroundY = 100;

	public static LevelScene Build()
	{
		var scene = new LevelScene();
		// Managers is made first, before any controller or character becomes active.
		new GameObject("Managers").AddComponent<Managers>();

		var hud = Inactive("tk2dCameraHUD", null);
		// With one unit per pixel, a half height of 384 shows 768 units vertically; centred at y
		// 384, that is y 0 to 768.
		hud.AddComponent<Camera>().orthographicSize = 384;
		hud.AddComponent<tk2dCamera>();
		hud.transform.position = new Vector3(512, 384, -100);
		var menu = Inactive("MenuPausa", hud.transform);
		// Painel is switched on here, but GameMenuController.Awake hides every child of the menu
		// once the HUD is activated below, so the menu starts closed.
		Inactive("Painel", menu.transform).SetActive(true);
		scene.GameMenu = menu.AddComponent<GameMenuController>();
		Inactive("MandalaSelecao", hud.transform).AddComponent<MandalaController>();
		Inactive("Minimap", hud.transform).AddComponent<MinimapController>();
		// Children first, parent last: a component's Awake runs only when the parent is activated,
		// and by then the full hierarchy is in place.
		foreach (Transform child in hud.transform)
			child.gameObject.SetActive(true);
		hud.SetActive(true);

		var main = new GameObject("CameraPersonagens");
		// The MainCamera tag is what Camera.main finds.
		main.tag = "MainCamera";
		main.transform.position = new Vector3(512, 384, -100);
		main.AddComponent<Camera>().orthographicSize = 384;
		main.AddComponent<tk2dCamera>();

		// A box 40 high, centred 20 below its origin, has its top face at that origin; placing it
		// at GroundY puts that face at y 100.
		scene.Ground = Box("Chao", null, new Vector3(2048, 40, 40), new Vector3(0, -20, 0)).transform;
		scene.Ground.position = new Vector3(2048, GroundY, 0);
		scene.Ground.gameObject.tag = "Ground";

		var controllers = Inactive("Controllers", null);
		var sections = Inactive("SectionsController", controllers.transform);
		scene.SectionsController = sections.AddComponent<SectionsController>();
		Section(sections.transform, 0, new Rect(0, 0, 1024, 768), false);
		// Rect takes x, y, width and height, so section 1 spans x 1024 to 3072; only section 0
		// starts unlocked.
		Section(sections.transform, 1, new Rect(1024, 0, 2048, 768), true);
		var cameraController = Inactive("CameraController", controllers.transform);
		Inactive("CameraTarget", cameraController.transform);
		scene.CameraController = cameraController.AddComponent<CameraController>();
		scene.CharactersController = Inactive("CharactersController", controllers.transform).AddComponent<CharactersController>();
		scene.InputController = Inactive("InputController", controllers.transform).AddComponent<InputController>();
		scene.SkillManager = Inactive("SkillManager", controllers.transform).AddComponent<SkillManager>();
		// One enabled config for every Skill value, so no skill starts switched off.
		scene.SkillManager.skills = ((Skill[])Enum.GetValues(typeof(Skill)))
			.Select(s => new SkillManager.SkillConfig { Skill = s, Enabled = true }).ToArray();
		foreach (Transform child in controllers.transform)
			child.gameObject.SetActive(true);
		controllers.SetActive(true);

		// Single heroes start at x 200, 400 and 600; grouped ones start at x 0, since Group moves
		// them to the target before activating them.
		scene.Mini = Hero<Mini>("Mini", 200, new Vector2(40, 60), "SwallowButton", "GimmeAHandButton");
		scene.Ini = Hero<Ini>("Ini", 400, new Vector2(50, 90), "GroupButton");
		scene.Mo = Hero<Mo>("Mo", 600, new Vector2(80, 100), "GroupButton");
		scene.MiniIni = Hero<MiniIni>("MiniIni", 0, new Vector2(50, 150), "UngroupButton");
		scene.MiniMo = Hero<MiniMo>("MiniMo", 0, new Vector2(80, 130), "UngroupButton");
		scene.IniMo = Hero<IniMo>("IniMo", 0, new Vector2(80, 190), "UngroupButton", "GroupButton");
		scene.MiniIniMo = Hero<MiniIniMo>("MiniIniMo", 0, new Vector2(80, 250), "UngroupButton");
		// Offsets are for a group facing right; Ungroup multiplies x by the group's Direction, so
		// a MiniIni facing left puts Mini at x -30 and Ini at +30 from it.
		Split(scene.MiniIni, scene.Mini, scene.Ini, Info(Weights.Mini, 30), Info(Weights.Ini, -30));
		Split(scene.MiniMo, scene.Mini, scene.Mo, Info(Weights.Mini, 60), Info(Weights.Mo, -30));
		Split(scene.IniMo, scene.Ini, scene.Mo, Info(Weights.Ini, 50), Info(Weights.Mo, -30));
		// CharactersController.Get resolves Ini | Mo to the character whose Weight is exactly that
		// union.
		Split(scene.MiniIniMo, scene.Mini, scene.IniMo, Info(Weights.Mini, 60), Info(Weights.Ini | Weights.Mo, -30));
		// Must follow Split, which set both lists: on the ground MiniIniMo now splits into all
		// three heroes, while on a platform it still splits into Mini and IniMo.
		scene.MiniIniMo.UngroupInfo = new[] { Info(Weights.Mini, 60), Info(Weights.Ini, 0), Info(Weights.Mo, -60) };
		scene.CharactersController.Characters = new Character[]
		{
			scene.Mini, scene.Ini, scene.Mo, scene.MiniIni, scene.MiniMo, scene.IniMo, scene.MiniIniMo
		};
		// Only the three single heroes are activated; the grouped ones stay inactive until
		// CharactersController.Group turns one on.
		foreach (var hero in new Character[] { scene.Mini, scene.Ini, scene.Mo })
			hero.gameObject.SetActive(true);
		return scene;
	}

	/// <summary>
	/// Every clip the characters play: each loops or runs 6 frames at 12 a second; "Chuta" hits
	/// at its fourth frame.
	/// </summary>
	public static List<tk2dSpriteAnimationClip> Clips()
	{
		var names = new List<string>
		{
			"Parado", "Anda", "ViraFrenteLado", "Pula01", "Lanca", "Escada", "UsaManivela", "EngoleCaixa",
			"EngoleMini", "Engolido", "Chuta", "PulaPezinho", "Pezinho", "Vomita", "DesagrupaChao", "DesagrupaPlataforma"
		};
		// w runs over every non-empty mix of the Mini, Ini and Mo bits, with FatMo excluded. Each
		// mix gets an Agrupa clip and one platform clip per disjoint other mix: 3 singles with 3
		// partners each plus 3 pairs with 1 each gives 12, for 16 + 7 + 12 = 35 clips in all.
		for (var w = 1; w < 8; w++)
		{
			var weight = MiniIniMoBehaviour.GetWeightString((Weights)w, false);
			names.Add("Agrupa" + weight);
			for (var other = 1; other < 8; other++)
				if ((w & other) == 0)
					names.Add("DesagrupaPlataforma" + weight + "_" + MiniIniMoBehaviour.GetWeightString((Weights)other, false));
		}
		return names.Select(name => new tk2dSpriteAnimationClip
		{
			name = name,
			fps = 12,
			looping = name == "Parado" || name == "Anda" || name == "Escada",
			frames = Enumerable.Range(0, 6)
				.Select(i => new tk2dSpriteAnimationFrame { eventInfo = name == "Chuta" && i == 3 ? "Hit" : string.Empty })
				.ToArray()
		}).ToList();
	}

	/// <summary>
	/// A character standing on the ground at x, inactive, its position at its collider's centre: its
	/// body, sprite and clips, and the children "Botoes" (its buttons, hidden, side by side 40
	/// above its head), "Particulas" ("Agrupamento") and "Balao".
	/// </summary>
	public static T Hero<T>(string name, float x, Vector2 size, params string[] buttons) where T : Character
	{
		var obj = Box(name, null, new Vector3(size.x, size.y, 10), Vector3.zero);
		// The object is made inactive before any component is added, so Character.Awake waits
		// until Botoes, Particulas and Balao exist; it looks them up by name.
		obj.SetActive(false);
		// Centres the collider on the position, so its bottom sits on the ground: Mini, 60 high,
		// stands at y 100 + 30 = 130.
		obj.transform.position = new Vector3(x, GroundY + size.y / 2, 0);
		obj.AddComponent<Rigidbody>();
		obj.AddComponent<tk2dSprite>().SetSprite(name);
		obj.AddComponent<tk2dSpriteAnimator>().Library = Clips();
		var container = new GameObject("Botoes").transform;
		container.parent = obj.transform;
		container.localPosition = new Vector3(0, size.y / 2 + 40, -10);
		for (var i = 0; i < buttons.Length; i++)
		{
			var button = buttons[i];
			var buttonObj = Box(button, container, new Vector3(40, 40, 1), Vector3.zero);
			// Buttons are 40 wide and 50 apart, so the second sits at x 50 in the container.
			buttonObj.transform.localPosition = new Vector3(i * 50, 0, 0);
			buttonObj.collider.isTrigger = true;
			buttonObj.SetActive(false);
			buttonObj.AddComponent<tk2dSprite>().SetSprite(button);
			// The component class is looked up by the button's name in the Assembly-CSharp
			// assembly, so each button name must match a class there.
			buttonObj.AddComponent(Type.GetType(button + ", Assembly-CSharp"));
		}
		var particles = new GameObject("Particulas").transform;
		particles.parent = obj.transform;
		new GameObject("Agrupamento", typeof(ParticleSystem)).transform.parent = particles;
		new GameObject("Balao").transform.parent = obj.transform;
		obj.AddComponent<T>();
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// An entry for weight at x along the group's facing, turned the same way as the group.
	/// </summary>
	private static UngroupInfo Info(Weights weight, float x)
	{
		return new UngroupInfo { Weight = weight, Offset = new Vector3(x, 0, 0), Direction = UngroupInfo.Dir.Same };
	}

	/// <summary>
	/// The group's entries on the ground and on a platform, and its "Ungroup" trigger, where going
	/// walks on and staying stays.
	/// </summary>
	private static void Split(GroupedCharacter group, Character going, Character staying, params UngroupInfo[] infos)
	{
		// The same entries serve both ground and platform splits.
		group.UngroupInfo = infos;
		group.PlatformUngroupInfo = infos;
		var trigger = Box("Ungroup", group.transform, new Vector3(10, 10, 10), Vector3.zero);
		// A trigger, so it reports overlaps without stopping the grouped character.
		trigger.collider.isTrigger = true;
		var ungroup = trigger.AddComponent<Ungroup>();
		ungroup.GoingCharacter = going;
		ungroup.StayingCharacter = staying;
	}

	private static void Section(Transform parent, int id, Rect boundaries, bool locked)
	{
		var section = new GameObject("Secao" + id).AddComponent<Section>();
		section.transform.parent = parent;
		section.id = id;
		section.boundaries = boundaries;
		section.Locked = locked;
	}

	public static GameObject Box(string name, Transform parent, Vector3 size, Vector3 center)
	{
		var obj = new GameObject(name);
		obj.transform.parent = parent;
		// Zeroing the local position after parenting places the object at the parent's origin, or
		// at the world origin when parent is null.
		obj.transform.localPosition = Vector3.zero;
		var box = obj.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		return obj;
	}

	private static GameObject Inactive(string name, Transform parent)
	{
		var obj = new GameObject(name);
		// Deactivated before parenting, so components added later do not wake until Build
		// activates the object.
		obj.SetActive(false);
		obj.transform.parent = parent;
		return obj;
	}
}
