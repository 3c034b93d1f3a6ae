/*
 * Drives the main-menu camera by panning and zooming between three world-space regions (main menu,
 * movie, world selection) and routing taps and drags on world cards. SetState is the single entry
 * point: it picks a region through GoToBoundaries, tweens the zoom, toggles the back button, and
 * records currentSate, which GoBack later reads. Dragging moves a detached target transform,
 * ClampTargetToBoundaries keeps the target's view inside the active region, and FollowTarget eases
 * the camera toward it each LateUpdate. Following is switched off while a region tween runs and
 * back on when it completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Greensock;
using Greensock.Easing;
using System;
using System.Text.RegularExpressions;

public class CameraMenuController : MiniIniMoBehaviour {
	[Compact]
	public Rect MainMenuBoundaries;

	[Compact]
	public Rect WorldSelectionBoundaries;

	[Compact]
	public Rect MovieBoundaries;

	public double DragEpslon = 20f;
	
	public float SmoothFactor = 8f;
	
	private Vector3 lastMousePosition;	
	private Vector3 mouseLandPosition;
	
	private bool isDragging = false;
	
	private Transform target;
	
	private tk2dCamera tk2dCam;
	
	private Rect boundaries;
	
	private bool isFollowingTarget = false;

	private tk2dUIItem playButton;

	private Transform mainMenuSprites;

	private float zoomCorrection = 1F;
	private List<tk2dCamera> cameras;

	private tk2dUIItem clickedItem;

	private WorldSelection worldSelection;

	private CameraStates currentSate;

	private bool isZooming = false;

	private float currentZoom;

	private MovieController movie;

	private ConfigMenuController configMenu;

	private tk2dUIItem configButton;

	private tk2dUIItem faceButton;

	private Transform gear;

	private tk2dUIItem backButton;

	private tk2dUIItem movieButton;

	private tk2dUIItem creditsButton;

	private MovieController credits;

	private Transform splash;
	private Transform logo;
	private tk2dBaseSprite logoSprite;
	private tk2dBaseSprite splashSprite;

	public enum CameraStates {
		MainMenu,
		Movie,
		Credits,
		WorldSelection,
		LevelSelection,
	}

	private void Awake ()
	{
		Managers.RegisterManagers();
		Time.timeScale = 1f;

		var cameraBotoes = GameObject.Find("tk2dCameraBotoes").transform;

		splash = cameraBotoes.FindChild("MiddleCenter").FindChild("Splash");
		splashSprite = splash.GetComponent<tk2dBaseSprite>();

		target = transform.FindChild("CameraTarget");
		// Detached from the camera so that moving the camera does not carry the target along with
		// it.
		target.parent = null;
		
		var menuObj = GameObject.Find("SpritesMoveis");
		mainMenuSprites = menuObj.transform.FindChild("Inicio");

		worldSelection = GameObject.Find("SeletorMundos").GetComponent<WorldSelection>();
		
		configMenu = transform.FindChild("UpperLeft").FindChild("MenuConfig").GetComponent<ConfigMenuController>();
	
		configButton = mainMenuSprites.FindChild("BotaoConfig").GetComponent<tk2dUIItem>();

		configButton.OnClick += configMenu.OpenMenu;

		gear = configButton.transform.FindChild("Engrenagem");
		
		faceButton = mainMenuSprites.FindChild("BotaoFace").GetComponent<tk2dUIItem>();
		
		playButton = mainMenuSprites.FindChild("BotaoPlay").GetComponent<tk2dUIItem>();
		playButton.OnClick += SetSateMovieOrWorldSelection;

		backButton = transform.FindChild("LowerLeft").FindChild("BotaoVolta").GetComponent<tk2dUIItem>();
		backButton.OnClick += OnBackButtonClick;

		movieButton = mainMenuSprites.FindChild("BotaoMovie").GetComponent<tk2dUIItem>();
		movieButton.OnClick += OnMovieButtonClick;

		// The replay button stays hidden until the intro has been seen once (GoToMovie sets the
		// flag).
		if(PlayerPrefs.GetInt("SawMovie", 0) == 0) {
			movieButton.gameObject.SetActive(false);
		}

		creditsButton = mainMenuSprites.FindChild("BotaoCredito").GetComponent<tk2dUIItem>();
		creditsButton.OnClick += OnCreditsButtonClick;

		var movieIntro = GameObject.Find("VideoIntro");
		movie = movieIntro.GetComponent<MovieController>();
		
		movieIntro.SetActive(false);
		
		var creditsSequence = GameObject.Find("Creditos");
		credits = creditsSequence.GetComponent<MovieController>();
		
		creditsSequence.SetActive(false);
		
		tk2dCam = GetComponent<tk2dCamera>();
		// Collects this camera plus any direct children that carry a tk2dCamera, so that Zoom
		// tweens all of them together.
		cameras = new List<tk2dCamera>{tk2dCam};
		
		foreach(Transform cam in transform) {
			var tk2d = cam.GetComponent<tk2dCamera>();
			
			if(tk2d != null) {
				cameras.Add(tk2d);
			}
		}

		// Narrower screens get a larger zoom factor; for example 1024x768 gives 1.33, which is
		// below 1.5 and so yields 1.25, while 1920x1080 gives 1.78 and keeps 1.
		float aspectRatio = (float)camera.pixelWidth / camera.pixelHeight;

		if(aspectRatio < 1.5) {
			zoomCorrection = 1.25f;
		}

		foreach(var cam in cameras) {
			cam.ZoomFactor = zoomCorrection;
		}
	}
	
	private void Start() {
		StartCoroutine(Init());		
	}

	/// <summary>
	/// Places the camera at the main menu with a zero-length tween, waits one second, then fades
	/// the splash out.
	/// </summary>
	IEnumerator Init() {
		GoToMainMenu(0);
		yield return new WaitForSeconds(1f);

		var currentApha = 1f;
		
		var c0 = splashSprite.color;
		
		while(currentApha > 0) {
			// Alpha and RGB drop together at 2 per second, so the splash fades to black in about
			// half a second.
			var d = Time.deltaTime * 2f;
			c0.a -= d;
			c0.r -= d;
			c0.g -= d;
			c0.b -= d;
			splashSprite.color = c0;
			
			currentApha = c0.a;
			
			yield return null;
		}
		
		splash.gameObject.SetActive(false);
	}

	private void OnMovieButtonClick() {
		SetState(CameraStates.Movie);
	}

	private void OnCreditsButtonClick() {
		SetState(CameraStates.Credits);
	}
	
	private void OnBackButtonClick() {
		GoBack();
	}

	/// <summary>
	/// On the first play the intro is shown; after that, play goes straight to world selection.
	/// </summary>
	void SetSateMovieOrWorldSelection() {
		var sawMovie = PlayerPrefs.GetInt("SawMovie", 0);
		
		if(sawMovie == 1) {
			SetState(CameraStates.WorldSelection);
		}
		else {
			SetState(CameraStates.Movie);
		}
	}
	
	private void LateUpdate() {
		// While the settings menu is open, only the gear spins (60 degrees per second) and all
		// camera input is ignored.
		if(configMenu.IsOpen) {
			gear.Rotate(0, 0, Time.deltaTime * 60f);
			return;
		}

		// At most one input branch runs per frame, so an Escape press takes precedence over any
		// mouse event in that frame.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
		else if(Input.GetMouseButtonDown(0)) {
			OnMouseDown();
		}
		else if(Input.GetMouseButton(0)) {
			OnMouseStay();
		}
		else if(Input.GetMouseButtonUp(0)) {
			OnMouseUp();
		}
		
		if(isFollowingTarget) {
			ClampTargetToBoundaries();
			FollowTarget();
		}
	}
	
	private void GoBack() {
		Debug.Log(currentSate);

		switch(currentSate) {
		case CameraStates.MainMenu:
			break;
		case CameraStates.Movie:
			// The state only changes once the movie has finished stopping, through its callback.
			movie.StopMovie(() => {
				SetState(CameraStates.MainMenu);
			});
			break;
		case CameraStates.Credits:
			credits.StopMovie(() => {
				SetState(CameraStates.MainMenu);
			});
			break;
		case CameraStates.WorldSelection:
			SetState(CameraStates.MainMenu);
			break;
		case CameraStates.LevelSelection:
			SetState(CameraStates.WorldSelection);
			break;
		}
	
		
	}

	/// <summary>
	/// Records the press point for drag detection, and remembers a card only when the hit
	/// collider's name contains "world:" followed by a digit.
	/// </summary>
	private void OnMouseDown() {
		lastMousePosition = mouseLandPosition = Input.mousePosition;
		
		var ray = camera.ScreenPointToRay(mouseLandPosition);
		
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit)) {	
			var collider = hit.collider;
			
			if(Regex.IsMatch(collider.name, "world:\\d")) {
				var tk2dUiItem = collider.GetComponent<tk2dUIItem>();
				if(tk2dUiItem != null) {
					clickedItem = tk2dUiItem;
				}
			}
		}
	}
	
	private void OnMouseStay() {
		var currentLandPos = Input.mousePosition;
		var ds = currentLandPos - lastMousePosition;
		// lastMousePosition is updated before the check, so ValidateDragDistance measures from the
		// press point to the current pointer position.
		lastMousePosition = currentLandPos; 
		
		if(!isDragging && !ValidateDragDistance()) {
			return;
		}
		
		// Negated so the content follows the pointer: dragging right moves the target, and the
		// view, left.
		MoveTarget(-ds);
		
		isDragging = true;
		
		if(clickedItem != null) {
			// Once a drag starts, the pressed card is forgotten so that releasing does not count
			// as a click.
			clickedItem = null;
		}
	}
	
	private void OnMouseUp() {
		isDragging = false;
		
		// Casts from the press point rather than the release point; a click fires only if the same
		// card was hit at press time and no drag cancelled it.
		var ray = camera.ScreenPointToRay(mouseLandPosition);
		
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit)) {	
			var collider = hit.collider;
			
			var tk2dUIItem = collider.GetComponent<tk2dUIItem>();
			
			if((tk2dUIItem != null) && (tk2dUIItem == clickedItem)) {
				worldSelection.OnButtonClick(tk2dUIItem);
			}
		}
	}

	private bool ValidateDragDistance() {
		// With the default of 20, the pointer must travel more than 20 screen pixels before
		// panning begins.
		return (lastMousePosition - mouseLandPosition).magnitude > DragEpslon;
	}
	
	
	public Rect GetCamBoundaries() {
		// Converts the viewport corners (0,0) and (1,1) to world space, giving the rectangle the
		// camera currently shows.
		var min = camera.ViewportToWorldPoint(new Vector3(0,0,0));	
		var max = camera.ViewportToWorldPoint(new Vector3(1,1,0));
		
		
		return new Rect {
			xMin = min.x, 
			yMin = min.y, 
			xMax = max.x, 
			yMax = max.y,
		};
	}
	
	private void ClampTargetToBoundaries() {
		var deltaX = 0f;
		var deltaY = 0f;
		
		var diffX = target.position.x - transform.position.x;
		var diffY = target.position.y - transform.position.y;
		
		var camBoundaries = GetCamBoundaries();
		
		// Shifts the current view rectangle to where it would be if the camera sat on the target.
		camBoundaries.x += diffX;
		camBoundaries.y += diffY;
		
		// Pushes the target back so that edge lines up; for example, a view xMax of 12 against a
		// region xMax of 10 gives deltaX = -2. On each axis only one side is corrected.
		if(camBoundaries.xMax > boundaries.xMax) {
			deltaX = boundaries.xMax - camBoundaries.xMax;
		}
		else if(camBoundaries.xMin < boundaries.xMin) {
			deltaX = boundaries.xMin - camBoundaries.xMin;
		}
		
		if(camBoundaries.yMax > boundaries.yMax) {
			deltaY = boundaries.yMax - camBoundaries.yMax;
		}
		else if(camBoundaries.yMin < boundaries.yMin) {
			deltaY = boundaries.yMin - camBoundaries.yMin;
		}
		
		target.Translate(deltaX, deltaY, 0);
	}
	
	private void MoveTarget(Vector3 ds) {
		var unitDist = new Vector2();
		
		// World units per screen pixel, used to turn the pointer's pixel delta into a world-space
		// move.
		unitDist.x = tk2dCam.ScreenExtents.width / tk2dCam.TargetResolution.x;
		unitDist.y = tk2dCam.ScreenExtents.height / tk2dCam.TargetResolution.y;
		
		target.Translate(ds.x * unitDist.x, ds.y * unitDist.y, 0);
	}
	
	private void FollowTarget() {
		var dx = target.position.x - transform.position.x; 
		var dy = target.position.y - transform.position.y;
		
		// Stops once the gap is below a tenth of DragEpslon, which is 2 units with the default
		// value.
		var magnitude = Mathf.Sqrt(dx * dx + dy * dy);
		
		if(magnitude < (DragEpslon * 0.1f)) {
			return;
		}
		
		// Moves a fixed fraction of the remaining gap each frame; with SmoothFactor 8 at 60 fps
		// that is about 13%, giving an ease-out approach.
		var step = SmoothFactor * Time.deltaTime;
		
		transform.Translate(dx * step, dy * step, 0);
	}
	
	private void GoToMovie() {
		bool sawMovie = PlayerPrefs.GetInt("SawMovie", 0) != 0;

		// A first viewing continues to world selection, while later replays return to the main
		// menu.
		var nextState = sawMovie ? CameraStates.MainMenu : CameraStates.WorldSelection;

		// The flag is set and the replay button revealed before playback, so leaving early still
		// counts as seen.
		PlayerPrefs.SetInt("SawMovie", 1);
		movieButton.gameObject.SetActive(true);
		movie.gameObject.SetActive(true);
		
		if(boundaries == MovieBoundaries) {
			return;
		}
		
		GoToBoundaries(MovieBoundaries, 3f, true);
		
		movie.PlayMovie(10f, () => {
			movie.StopMovie(() => {
				SetState(nextState);
			});
		});
	}

	private void GoToCredits() {
		if(boundaries == MovieBoundaries) {
			return;
		}
		
		credits.gameObject.SetActive(true);
		GoToBoundaries(MovieBoundaries, 3f, true);
		credits.PlayMovie(2f, () => {
			credits.StopMovie(() => {
				SetState(CameraStates.MainMenu);
			});
		});
	}
	
	private void GoToWorldSelection(bool shouldCenter = false, float duration = 1f) {
		KillTweensOf("Sprites");

		// Slides the main menu sprites 350 local units up and out of view; earlier "Sprites"
		// tweens are killed first so they do not compete.
		To(mainMenuSprites, duration, new { localPosition = new Vector3(0, 350f , 0) }, "Sprites");
		GoToBoundaries(WorldSelectionBoundaries, duration, shouldCenter);
	}
	
	private void GoToMainMenu(float duration = 1f) {

		if(boundaries == MainMenuBoundaries) {
			return;
		}

		credits.gameObject.SetActive(false);
		movie.gameObject.SetActive(false);
		
		KillTweensOf("Sprites");

		To(mainMenuSprites, duration, new { localPosition = new Vector3(0, 0 , 0) }, "Sprites");
		GoToBoundaries(MainMenuBoundaries, duration, true);
	}
	
	private void GoToBoundaries(Rect bound, float duration, bool shouldCenter = false) {
		// Following stays off during the tween so that clamping and following do not fight the
		// camera's movement.
		isFollowingTarget = false;
		
		boundaries = bound;
		var camBoundaries = GetCamBoundaries();
		
		// Offsets from the camera centre to its left and lower edges, so dest places the view's
		// bottom-left at the region's bottom-left.
		var deltaX = camBoundaries.xMin - transform.position.x;
		var deltaY = camBoundaries.yMin - transform.position.y;
		
		var dest = new Vector3(boundaries.xMin - deltaX, boundaries.yMin - deltaY, transform.position.z);
		
		if(shouldCenter) {
			// Centering adds half of the spare space; for example, a region 20 wide with a view 12
			// wide moves dest 4 units right.
			var camWidth = boundaries.width - camBoundaries.width;
			var camHeight = boundaries.height - camBoundaries.height;
			
			dest.x += camWidth * 0.5f;
			dest.y += camHeight * 0.5f;			
		}
	
		KillTweensOf("Boundaries");
		
		To(transform, duration, new { position = dest, ease = Quad.easeInOut, onComplete = new Action<object>((p) => {
			// Snaps the target onto the camera, so following resumes with no leftover offset.
			target.position = transform.position;
			isFollowingTarget = true;
		}) }, "Boundaries");
	}
	
	private void Zoom(float zoom, Ease ease = null) {
		ease = ease ?? new Ease(TweenNano.defaultEase, null, 0, 0);
		
		isZooming = true;
		
		// Applies the aspect correction, so 0.8 on a 4:3 screen tweens the cameras to 1.0.
		var m = zoom * zoomCorrection;
		
		To(cameras, 1, new { ZoomFactor = m, ease = ease, onComplete = new Action<object>((p) => {
			isZooming = false;
			currentZoom = zoom;
		}) });
	}
	
	public void SetState(CameraStates state) {
		// Every state change is dropped while a zoom tween (1 second) is running.
		if(isZooming) {
			return;
		}
		
		switch(state) {
		case CameraStates.MainMenu:
			GoToMainMenu();
			Zoom(1f);
			DisableBackButton();
			break;
		case CameraStates.Movie:
			EnableBackButton();
			GoToMovie();
			Zoom(1f);
			break;
		case CameraStates.Credits:
			EnableBackButton();
			GoToCredits();
			Zoom(1f);
			break;
		case CameraStates.WorldSelection:
			EnableBackButton();
			worldSelection.Clear();
			GoToWorldSelection();
			Zoom(1f);
			break;
		case CameraStates.LevelSelection:
			EnableBackButton();
			GoToWorldSelection();
			Zoom(0.8f, Sine.easeInOut);
			break;
		}

		// Recorded after the transition calls, so GoBack always sees the last state that was
		// accepted.
		currentSate = state;
	}
	
	private void EnableBackButton() {
		backButton.gameObject.SetActive(true);
	}
	
	private void DisableBackButton() {
		backButton.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Outlines the three regions in the editor: main menu in magenta, world selection in cyan,
	/// movie in yellow.
	/// </summary>
	private void OnDrawGizmos() {
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireCube(MainMenuBoundaries.center, new Vector3(MainMenuBoundaries.width, MainMenuBoundaries.height));
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(WorldSelectionBoundaries.center, new Vector3(WorldSelectionBoundaries.width, WorldSelectionBoundaries.height));	

		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(MovieBoundaries.center, new Vector3(MovieBoundaries.width, MovieBoundaries.height));	
	}
}
