/*
 * Drives a conveyor belt that scrolls a tiled arrow sprite, spins a screw and shows a red or green
 * light while easing its speed toward a target set by its active flag and direction. Awake finds
 * the child objects by name and caches their sprites, then Setup mirrors them and the box collider
 * to match Invert. Other objects drive it through Execute, passing a dictionary that toggles
 * direction or activity, plays sounds and stores an optional completion callback. Update calls
 * that callback once the speed settles. Every change to CurrentSpeed raises ForceChanged, and
 * SaveState and LoadState checkpoint the active flag, direction and speed.
 */
using System;
using UnityEngine;
using System.Linq;
using Greensock;
using Greensock.Core;
using Assets.Scripts.Core;
using System.Collections.Generic;
using Assets.Scripts.Controllers;

[ExecuteInEditMode]
public class BaggageCarouselController : TrackableBehaviour, ICommand, IForceApplier {

	/// <summary>
	/// The numeric values are used directly as sign multipliers on Speed.
	/// </summary>
	public enum CarouselDirection {
		Left = -1,
		Right = 1
	}

	public bool IsActive = true;
	public bool Invert;
	public float Speed = 50f;
	public float Acceleration = 0.05f;
	public CarouselDirection InitialDirection = CarouselDirection.Left;
	public string MovingSound = "Esteira";
	public string StoppingSound = "EsteiraFadeOut";

	protected tk2dSlicedSprite trackBaseSprite;
	protected tk2dTiledSprite trackSprite;
	protected tk2dSprite lightSprite;
	protected Transform screw;
	protected Transform fstRampCollider;
	protected Transform sndRampCollider;
	protected Transform box;

	protected float trackSpriteWidth;
	protected float trackWidth;
	protected float trackHeight;
	protected float trackOffset;
	/// <summary>
	/// Holds -1 or 1 before Invert is applied; Update multiplies in Invert when it works out the
	/// target speed.
	/// </summary>
	protected float direction;
	protected float currentSpeed;

	protected bool cpActive;
	protected float cpDirection;
	protected float cpCurrSpeed;
	protected bool cpIgnore;

	protected int greenLightSpriteId;
	protected int redLightSpriteId;

	/// <summary>
	/// Stays pending while needCallback is true, and Update invokes it once when the belt reaches
	/// its target speed or stops.
	/// </summary>
	protected Action<object> actionCallback;
	protected bool needCallback;
	protected PoolableReference<AudioObject> movingAO;
	protected PoolableReference<AudioObject> stoppingAO;

	public event Action<float> ForceChanged;

	#region Properties

	/// <summary>
	/// The setter notifies only on a real change, and flips the reported force when Invert is set.
	/// </summary>
	private float CurrentSpeed {
		get { return currentSpeed; }
		set {
			if (currentSpeed == value) {
				return;
			}
			currentSpeed = value;
			float force = currentSpeed * (Invert ? -1 : 1);
			if (ForceChanged != null) {
				ForceChanged(force);
			}
		}
	}

	public Vector3 TrackPosition {
		get { return trackBaseSprite.transform.localPosition; }
	}

	public float TrackWidth {
		get { return trackBaseSprite.dimensions.x; }
		set { Vector2 dim = trackBaseSprite.dimensions; dim.x = Mathf.Max(0, value); trackBaseSprite.dimensions = dim; }
	}

	#endregion

	protected override void Awake() {
		base.Awake();
		movingAO = new PoolableReference<AudioObject>();
		stoppingAO = new PoolableReference<AudioObject>();
		Transform trkSprite = transform.FindChild("Setas");
		trackSprite = trkSprite.GetComponent<tk2dTiledSprite>();
		// Width of one arrow tile, used as the wrap period for trackOffset.
		trackSpriteWidth = trackSprite.CurrentSprite.untrimmedBoundsData[1].x;
		Transform trkBase = transform.FindChild("Base");
		trackBaseSprite = trkBase.GetComponent<tk2dSlicedSprite>();
		trackWidth = trackBaseSprite.dimensions.x;
		trackHeight = trackSprite.dimensions.y;
		box = transform.FindChild("Aparelho");
		Transform trkLight = box.FindChild("Luz");
		lightSprite = trkLight.GetComponent<tk2dSprite>();
		redLightSpriteId = lightSprite.GetSpriteIdByName("luzVermelha");
		greenLightSpriteId = lightSprite.GetSpriteIdByName("luzVerde");
		screw = transform.FindChild("Parafuso");
		fstRampCollider = transform.FindChild("ColliderSobe");
		sndRampCollider = transform.FindChild("ColliderDesce");
		Setup();
	}

	void Update () {
		// An inactive belt slower than 3 units counts as stopped: the light turns green, any
		// pending callback fires, and the speed snaps to zero.
		bool canStop = !IsActive && Mathf.Abs(CurrentSpeed) < 3;
		lightSprite.SetSprite(canStop ? greenLightSpriteId : redLightSpriteId);
		if (canStop) {
			if (needCallback) {
				if (actionCallback != null) {
					actionCallback(null);
				}
				needCallback = false;
			}
			CurrentSpeed = 0f;
			State = 0;
			return;
		}
		// An inactive belt targets direction 0, so it slows down every frame until the canStop
		// branch takes over.
		float newDir = IsActive ? direction * (Invert ? -1 : 1) : 0;
		float targetSpeed = newDir * Speed;
		float speedDif = targetSpeed - CurrentSpeed;
		// Being within 3 units of the target counts as arriving, and State then records -1, 0 or
		// 1.
		if (Mathf.Abs(speedDif) < 3) {
			if (needCallback) {
				if (actionCallback != null) {
					actionCallback(null);
				}
				needCallback = false;
			}
			State = Mathf.RoundToInt(newDir);
		}
		// Each frame closes a fixed fraction of the gap, and this does not scale with frame time;
		// going from 0 toward 50 with 0.05 gives 2.5, then 4.875, and so on.
		CurrentSpeed += speedDif * Acceleration;
		// The offset wraps at one tile width. Because C# % keeps the sign, a reversed belt gives
		// an offset between -width and 0.
		trackOffset = (trackOffset + CurrentSpeed * Time.deltaTime) % trackSpriteWidth;
		screw.Rotate(0, 0, CurrentSpeed * -0.15f);
		// Changing the tiled sprite's width by the wrapped offset makes the arrows appear to move;
		// subtracting one tile width keeps the sprite within the base width.
		trackSprite.dimensions = new Vector2(trackWidth + trackOffset - trackSpriteWidth, trackHeight);
	}

	protected override void SaveState() {
		base.SaveState();
		cpActive = IsActive;
		// If the last Execute set @ignoreCheckpoint, the checkpoint stores InitialDirection in
		// place of the current direction.
		cpDirection = cpIgnore ? (float) InitialDirection : direction;
		cpCurrSpeed = CurrentSpeed;
	}

	protected override void LoadState() {
		base.LoadState();
		IsActive = cpActive;
		direction = cpDirection;
		// This goes through the property, so restoring a checkpoint also raises ForceChanged.
		CurrentSpeed = cpCurrSpeed;
	}

	/// <summary>
	/// Mirrors every part along x according to Invert. The arrow sprite's scale takes the opposite
	/// sign, so the arrows run the other way.
	/// </summary>
	private void Setup() {
		direction = (float) InitialDirection;
		int dir = Invert ? -1 : 1;
		screw.localPosition = PointTo(screw.localPosition, dir);
		trackSprite.scale = PointTo(trackSprite.scale, -dir);
		trackSprite.transform.localPosition = PointTo(trackSprite.transform.localPosition, dir);
		trackBaseSprite.scale = PointTo(trackBaseSprite.scale, dir);
		float tkdimX = trackBaseSprite.dimensions.x;
		trackSprite.dimensions = new Vector2(tkdimX, trackSprite.dimensions.y);
		var col = collider as BoxCollider;
		col.size = new Vector3(trackBaseSprite.dimensions.x - 15.8f, col.size.y, 600);
		col.center = new Vector3((trackBaseSprite.dimensions.x * 0.5f - 0.2f) * dir, -2f, 0f);
		fstRampCollider.localEulerAngles = PointZTo(fstRampCollider.localEulerAngles, dir);
		// This uses fstRampCollider's angle, which the previous line has just set, so these two
		// lines must stay in this order.
		sndRampCollider.localEulerAngles = PointZTo(fstRampCollider.localEulerAngles, -dir);
		fstRampCollider.localPosition = PointTo(fstRampCollider.localPosition, -dir);
		// Puts the second ramp at the far end of the track, mirrored from the first; with width
		// 400, dir 1 and the first ramp at -20, dx is 420.
		float dx = (trackBaseSprite.dimensions.x * dir) - fstRampCollider.localPosition.x;
		sndRampCollider.localPosition = new Vector3(dx, fstRampCollider.localPosition.y);
		box.localPosition = PointTo(box.localPosition, dir);
		box.localScale = PointTo(box.localScale, dir);
	}

	protected Vector3 PointTo(Vector3 v, float dir) {
		// Keeps the magnitude of x and forces its sign to dir.
		return new Vector3(dir * Mathf.Abs(v.x), v.y, v.z);
	}

	protected Vector3 PointZTo(Vector3 v, float dir) {
		// Brings the angle into -180..180 before forcing its sign; 350 becomes -10 and then dir
		// times 10.
		if (v.z > 180) { v.z -= 360; }
		if (v.z < -180) { v.z += 360; }
		return new Vector3(v.x, v.y, dir * Mathf.Abs(v.z));
	}
	
	/// <summary>
	/// An instant change sets the speed and calls onComplete right away. Otherwise the callback is
	/// stored, and Update fires it once the speed settles.
	/// </summary>
	private void SetActive(bool active, bool instant = false, Action<object> onComplete = null) {
		IsActive = active;
		if (instant) {
			CurrentSpeed = IsActive ? Speed * direction : 0;
			if (onComplete != null) { onComplete(null); }
			return;
		} else {
			needCallback = true;
			actionCallback = onComplete;
		}
	}
	
	private void SetDirection(float dir, bool instant = false, Action<object> onComplete = null) {
		direction = dir;
		if (instant) {
			CurrentSpeed = Speed * direction;
			if (onComplete != null) { onComplete(null); }
			return;
		} else {
			needCallback = true;
			actionCallback = onComplete;
		}
	}

	/// <summary>
	/// A state that is not a string-keyed dictionary, including the null passed by
	/// AutoCommandController, does nothing.
	/// </summary>
	public void Execute(object state) {
		var stateDic = state as IDictionary<string, object>;
		if (stateDic == null) { return; }
		cpIgnore = Convert.ToBoolean(stateDic.GetIfContains("@ignoreCheckpoint", false));
		Action<object> onCompleteCallback = stateDic.GetIfContains("@onComplete", null) as Action<object>;
		string action = stateDic.GetIfContains("Action", "WTF Bro?") as string;
		// An unrecognized or missing Action goes to Default, which does nothing and never calls
		// the callback.
		ExecuteAction(action, onCompleteCallback);
	}

	private void ExecuteAction(string action, Action<object> onCompleteCallback) {
		switch (action) {
		case "SwitchDirection": SwitchDirection(onCompleteCallback); break;
		case "SwitchActive": SwitchActive(onCompleteCallback); break;
		default: Default(onCompleteCallback); break;
		}
	}

	private void SwitchDirection(Action<object> onComplete) {
		SetDirection(direction * -1, false, onComplete);
		AudioObject ao = movingAO.Get();
		Play(movingAO, MovingSound);
	}

	private void SwitchActive(Action<object> onComplete) {
		// IsActive already holds the new value here, so the sound choice matches the new state.
		SetActive(!IsActive, false, onComplete);
		AudioObject ao = movingAO.Get();
		if (IsActive) {
			Play(movingAO, MovingSound);
		} else {
			Stop(movingAO);
			Play(stoppingAO, StoppingSound);
		}
	}
	
	private void Default(Action<object> onComplete) { }

	public float Force {
		get {
			// This reports zero as soon as the belt is deactivated. ForceChanged, by contrast,
			// keeps reporting the speed while the belt slows down.
			return IsActive ? CurrentSpeed * (Invert ? -1 : 1) : 0;
		}
	}

}
