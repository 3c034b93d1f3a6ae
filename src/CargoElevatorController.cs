/*
 * Moves a platform between stop transforms read from a child container and sorted by name,
 * tweening the platform and stretching a tiled grid sprite to the platform's height. Awake looks
 * up the child parts by name and then calls Setup, which lays out the platform and snaps it
 * instantly to InitialStop. Execute reads a dictionary of arguments and advances to the next stop,
 * wrapping around. SaveState records a stop index, and LoadState stops the moving sound, kills
 * tweens and snaps back to that stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Greensock;
using Greensock.Core;
using Greensock.Easing;
using UnityEngine;
using Assets.Scripts.Core;

[ExecuteInEditMode]
public class CargoElevatorController : TrackableBehaviour, ICommand {
	/// <summary>
	/// easeOut is used for a move that starts from rest; GoTo switches to easeInOut when a new move
	/// interrupts a running one.
	/// </summary>
	static readonly Ease easeOut = new CustomBounceOut(0.85, 1, 1, 0.026, 0, 0);
	static readonly Ease easeInOut = new CustomBounceInOut(0, 0, 0.25, 0, 0, 0.026);

	public int InitialStop;
	public Transform CustomStops;
	public string MovingSound = "Corrente";
	public string StopSound = "Batida";

	protected PoolableReference<AudioObject> movingAO;
	protected PoolableReference<AudioObject> stopAO;

	#region References
	Transform frontLeftClaw, backLeftClaw, frontRightClaw, backRightClaw, clawSupport, clawWrapper, clawBase, clawBody, stopsContainer;
	Transform[] stops;
	GameObject grabbedObject;
	Transform grabbedObjectParent;
	Transform cargo;

	TriggerAcessor membersTriggers;
	TriggerAcessor bodyTrigger;

	tk2dTiledSprite chainSprite;
	#endregion

	int currentStopIndex;
	Action<object> grabCallback;
	bool isDroppingToGrab;
	bool isClosingToGrab;

	#region References
	tk2dTiledSprite platformCenterSprite;
	tk2dBaseSprite platformLeftSprite, platformRightSprite;
	Transform platformTop;
	tk2dSlicedSprite groundBaseSprite;
	Transform platform;
	tk2dTiledSprite gitterSprite;
	tk2dSlicedSprite groundBaseFrontSprite;
	tk2dBaseSprite topGitterSprite;
	#endregion

	bool isTweening;

	#region Checkpoint
	int cpStopIndex;
	/// <summary>
	/// Set by Execute; when true, SaveState stores InitialStop instead of the current stop.
	/// </summary>
	bool cpIgnore;
	#endregion
	
	protected override void Awake() {
		base.Awake();

		movingAO = new PoolableReference<AudioObject>();
		stopAO = new PoolableReference<AudioObject>();

		gitterSprite = transform.FindChild("Grade").GetComponent<tk2dTiledSprite>();
		platform = transform.FindChild("Plataforma");
		cargo = platform.FindChild("Carga");
		topGitterSprite = platform.FindChild("GradeTopo").GetComponent<tk2dBaseSprite>();
		platformTop = platform.FindChild("Topo");
		platformCenterSprite = platformTop.FindChild("PlatMeio").GetComponent<tk2dTiledSprite>();
		platformLeftSprite = platformTop.FindChild("PlatEsquerda").GetComponent<tk2dBaseSprite>();
		platformRightSprite = platformTop.FindChild("PlatDireita").GetComponent<tk2dBaseSprite>();
		groundBaseSprite = transform.FindChild("BuracoChao").GetComponent<tk2dSlicedSprite>();
		groundBaseFrontSprite = transform.FindChild("BuracoChaoFrente").GetComponent<tk2dSlicedSprite>();
		stopsContainer = transform.FindChild("Stops");

		// Setup reads the references resolved above, so it must run after them.
		Setup();
	}

	void Update() {}

	protected override void LoadState() {
		base.LoadState();

		Stop(movingAO);
		KillAllTweens();

		GoTo(cpStopIndex, true);
	}

	protected override void SaveState() {
		base.SaveState();

		cpStopIndex = cpIgnore ? InitialStop : currentStopIndex;
	}

	void Setup() {
		platformTop.localPosition = new Vector3(0, -8);
		platformCenterSprite.transform.localPosition = Vector3.zero;
		float platMeioSize = platformCenterSprite.dimensions.x * 0.5f;
		const float gapSize = 53;
		platformLeftSprite.transform.localPosition = new Vector3(-platMeioSize, 0);
		platformRightSprite.transform.localPosition = new Vector3(platMeioSize, 0);
		// With a center sprite 100 wide, platMeioSize is 50 and crossSize is (50 + 53) * 2 = 206,
		// so the collider is 206 wide and both ground sprites are about 137.3 wide.
		float crossSize = (platMeioSize + gapSize) * 2;
		var collider = platformTop.collider as BoxCollider;
		collider.center = new Vector3(0, 5, 0);
		collider.size = new Vector3(crossSize, 10, 600);

		groundBaseSprite.dimensions = new Vector2(crossSize / 1.5f, 19);
		groundBaseSprite.transform.localPosition = new Vector3(0, 4, 15);
		groundBaseFrontSprite.dimensions = new Vector2(crossSize / 1.5f, 7);
		groundBaseFrontSprite.transform.localPosition = new Vector3(0, -5, 1);

		// Names are compared as strings, so "10" sorts before "2". Every stop index used by GoTo
		// refers to this order.
		stops = stopsContainer.OfType<Transform>().OrderBy(t => t.name).ToArray();

		var grid = gitterSprite;
		grid.transform.localPosition = new Vector3(0, topGitterSprite.transform.localPosition.y, 5);

		GoTo(InitialStop, true);
	}

	void GoToNext(bool instant = false, Action<object> onComplee = null) {
		int count = stops.Count();
		// The modulo wraps the index: with 3 stops, index 2 goes to 0.
		int next = (currentStopIndex + 1) % count;
		GoTo(next, instant, onComplee);
	}

	void GoTo(int stop, bool instant = false, Action<object> onComplete = null) {
		// A non-instant move to the current stop does nothing, and onComplete is never called.
		// Instant moves always run, so Setup and LoadState can re-snap.
		if (!instant && stop == currentStopIndex) {
			return;
		}

		float duration = instant ? 0 : 2;

		var stopTransform = stops[stop];

		Vector3 newPosition = stopTransform.localPosition;

		// The index is set before the tween ends, so a save made mid-move records the target stop.
		currentStopIndex = stop;

		Ease ease = easeOut;
		// If a move is still running, its tweens are killed so the new tween starts from the
		// platform's current position.
		if (isTweening) {
			Play(stopAO, StopSound, platform);

			ease = easeInOut;
			KillAllTweens();
		}
		isTweening = true;
		To(platform, duration, new { localPosition = newPosition, onComplete = new Action<object>((x) => {
			isTweening = false;
			// State is only updated once the platform tween finishes.
			State = currentStopIndex;
			return;
		}), ease = ease });

		float newY = newPosition.y;
		// Stops at or below zero shrink the grid to zero height. Otherwise the height is divided
		// by the absolute scale, so a y of 120 with scale -2 gives 60.
		if (newY <= 0) {
			newY = 0;
		} else {
			newY /= Math.Abs(gitterSprite.scale.y);
		}

		To(gitterSprite, duration, new { dimensions = new Vector2(gitterSprite.dimensions.x, newY), ease = ease });

		if (!instant) {
			Play(movingAO, MovingSound);
			// The callback fires at 85% of the duration (1.7 s of 2 s), before the platform tween
			// ends. Instant moves never call onComplete.
			DelayedCall(0.85 * duration, (_) => {
				Stop(movingAO);
				Play(stopAO, StopSound, platform);
				if (onComplete != null) {
					onComplete(null);
				}
			});
		}
	}

	public void Execute(object state) {
		var args = state as IDictionary<string, object>;
		if (args == null) return;

		cpIgnore = Convert.ToBoolean(args.GetIfContains("@ignoreCheckpoint", false));
		var onComplete = args.GetIfContains("@onComplete", null) as Action<object>;
		// Any action other than "Cycle", including a missing key, falls through to Default, which
		// also cycles.
		var action = args.GetIfContains("Action", "WTF Bro?") as string;

		ExecuteAction(action, onComplete);
	}

	void ExecuteAction(string action, Action<object> onCompleteCallback) {
		switch (action) {
			case "Cycle": Cycle(onCompleteCallback); break;
			default: Default(onCompleteCallback); break;
		}
	}

	void Default(Action<object> onCompleteCallback) {
		Cycle(onCompleteCallback);
	}

	void Cycle(Action<object> onCompleteCallback) {
		GoToNext(onComplee: onCompleteCallback);
	}
}
