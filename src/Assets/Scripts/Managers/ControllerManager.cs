/*
 * Gives lazy, cached access to scene controllers and HUD components: each property looks its
 * object up on first use and keeps it until the level is unloaded. Scene controllers are children
 * of a root named Controllers and are named after their type. HUD components are found by object
 * name under the camera controller's HUD camera. Init hooks ClearCache to LevelManager's unload
 * event so references from the previous scene are not returned.
 */
using UnityEngine;
using Assets.Scripts.View;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Managers
{
	public class ControllerManager : IManager 
	{
		CharactersController charactersController;
		SectionsController sectionsController;
		CameraController cameraController;
		InputController inputController;
		MandalaController mandalaController;
		MinimapController minimapController;
		GameMenuController gamemenuController;
		SkillManager skillManager;

		public CharactersController Characters
		{
			get { return charactersController ?? (charactersController = GetController<CharactersController>()); }
		}
		
		public SectionsController Sections
		{
			get { return sectionsController ?? (sectionsController = GetController<SectionsController>()); }
		}
		
		public CameraController Camera
		{
			get { return cameraController ?? (cameraController = GetController<CameraController>()); }
		}
		
		public InputController Input
		{
			get { return inputController ?? (inputController = GetController<InputController>()); }
		}

		public MandalaController Mandala
		{
			// HUD lookups go through the Camera property, so the camera controller is resolved and
			// cached first.
			get { return mandalaController ?? (mandalaController = GetHudComponent<MandalaController> ("MandalaSelecao")); }
		}

		public MinimapController Minimap
		{
			get { return minimapController ?? (minimapController = GetHudComponent<MinimapController> ("Minimap")); }
		}

		public GameMenuController GameMenu
		{
			get { return gamemenuController ?? (gamemenuController = GetHudComponent<GameMenuController> ("MenuPausa")); }
		}

		public SkillManager Skill
		{
			get { return skillManager ?? (skillManager = GetController<SkillManager> ()); }
		}

		public void ClearCache ()
		{
			charactersController = null;
			sectionsController = null;
			cameraController = null;
			inputController = null;
			mandalaController = null;
			minimapController = null;
			gamemenuController = null;
			skillManager = null;
		}

		/// <summary>
		/// LevelManager raises this before a new level is requested, so the next access searches
		/// the new scene.
		/// </summary>
		public void OnLevelUnloaded(string levelName)
		{
			ClearCache();
		}
		
		public void Init()
		{
			// This works during the Init pass because every manager is added to the registry
			// before any Init runs.
			global::Managers.Get<LevelManager>().LevelUnloaded += OnLevelUnloaded;
		}

		public void FixedUpdate()
		{

		}

		/// <summary>
		/// Needs a root object named Controllers with a child named exactly as the type, e.g.
		/// SkillManager.
		/// </summary>
		T GetController<T>() where T : MonoBehaviour
		{
			var controllers = GameObject.Find("Controllers");
			var controller = controllers.transform.FindChild(typeof(T).Name);
			return controller.GetComponent<T>();
		}
		
		public T GetHudComponent<T>(string objectName = null) where T : MonoBehaviour
		{
			if (string.IsNullOrEmpty(objectName))
			{
				objectName = typeof(T).Name;
			}
			var hud = Camera.HudCamera.transform;
			var obj = hud.FindChildRecursive(objectName);
			return obj.GetComponent<T>();
		}

		public void ApplicationPause()
		{

		}

		public void ApplicationQuit()
		{

		}
	}
}
