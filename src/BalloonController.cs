/*
 * Shows a sequence of localized speech balloon entries above characters on the HUD. ShowBalloon
 * starts at the first entry. Each entry sets an optional timeout, picks the character that matches
 * its Weights and lays out the text. A click that is not a drag, or the timeout, moves to the next
 * entry. After the last one, HideBalloon runs the command on TargetCommand and raises OnHide.
 * LateUpdate projects the character's position into HUD space each frame, and registering with
 * PanLocManager lets Localize redraw the current text.
 */
using System;
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Model;
using System.Linq;
using Greensock;

public class BalloonController : MonoBehaviour, ILocalize {
	
	public BalloonEntry[] Entries;
	public Transform TargetCommand;
	public bool UseGlobalClick = true;
	public bool shouldResetAllCharactersState;
	public bool shouldResetTargetState = true;

	protected tk2dUIItem tk2d;
	protected tk2dTextMesh textMesh;
	protected tk2dSlicedSprite balloonSprite;
	protected Transform balloon;
	protected Transform balloonText;
	protected TweenNano timeoutTween;
	protected int currentEntry;
	protected CharactersController charactersController;
	protected InputController inputController;
	protected Camera hudCamera;
	protected Camera charactersCamera;
	protected Character target;
	protected float direction;
	
	public event Action OnHide;

	void Start () {
		inputController = Managers.Get<Assets.Scripts.Managers.ControllerManager>().Input;
		charactersController = Managers.Get<Assets.Scripts.Managers.ControllerManager>().Characters;
		var cameraController = Managers.Get<Assets.Scripts.Managers.ControllerManager>().Camera;
		charactersCamera = cameraController.Camera;
		hudCamera = cameraController.HudCamera;
		PanLocManager.Instance.LocalizedObjects.Add(this);
		balloon = transform.FindChild("Balao");
		balloonText = balloon.FindChild("Texto");
		tk2d = GetComponent<tk2dUIItem>();
		balloonSprite = balloon.GetComponent<tk2dSlicedSprite>();
		textMesh = balloonText.GetComponent<tk2dTextMesh>();
		tk2d.OnClick += OnBalloonClick;
		// The initial hide passes false, so the target command does not run on Start.
		HideBalloon(false);
	}

	void LateUpdate() {
		UpdateBalloonPosition();
	}
	
	void OnDestroy() {
		PanLocManager.Instance.LocalizedObjects.Remove(this);
	}
	
	public void ShowBalloon() {
		if (Entries.Length == 0) {
			return;
		}
		balloon.gameObject.SetActive(true);
		collider.enabled = true;
		SetupBalloonEntry(Entries[currentEntry = 0]);
	}

	public void HideBalloon(bool executeCommand = true) {
		// A pending timeout would otherwise hide it again and rerun the command.
		UpdateBalloonTimeout(0f);
		balloon.localPosition = Vector3.zero;
		balloon.gameObject.SetActive(false);
		collider.enabled = false;
		if (executeCommand) {
			ExecuteCommand();
		}
		if (OnHide != null) {
			OnHide();
		}
	}

	protected void ExecuteCommand() {
		if (TargetCommand == null) {
			return;
		}
		// Uses the first MonoBehaviour on TargetCommand that implements ICommand, and passes it a
		// null state.
		var cmd = TargetCommand.GetComponents<MonoBehaviour>().FirstOrDefault(b => b is ICommand) as ICommand;
		if (cmd == null) {
			return;
		}
		cmd.Execute(null);
	}
	
	protected void OnBalloonClick() {
		if (inputController.LastClick.IsDragged) {
			return;
		}
		GoToNextBalloonEntry();
	}

	protected void GoToNextBalloonEntry() {
		// Incrementing before the bounds check means that moving past the last entry hides the
		// balloon.
		currentEntry++;
		if (currentEntry < Entries.Length) {
			SetupBalloonEntry(Entries[currentEntry]);
		} else { HideBalloon(); }
	}

	protected void SetupBalloonEntry(BalloonEntry entry) {
		UpdateBalloonTimeout(entry.Timeout);
		UpdateBalloonTarget(entry.Target);
		UpdateBalloonText(entry.LocalizationKey);
	}

	protected void UpdateBalloonTarget(Weights weightTarget) {
		Character character = charactersController.Get(weightTarget);
		target = character;
		// Resetting all characters takes precedence; the target alone is reset only when that flag
		// is off.
		if (shouldResetAllCharactersState) {
			foreach (var chr in charactersController.ActiveCharacters) {
				chr.ResetState();
			}
		} else if (shouldResetTargetState) {
			character.ResetState();
		}
		// Reparents the balloon under the chosen character's BalloonContainer.
		transform.parent = target.BalloonContainer;
	}

	protected void UpdateBalloonPosition() {
		if (target == null) { return; }
		// Converts from the characters camera to screen space, then into HUD world space; z is
		// zeroed to keep the balloon on the HUD plane.
		Vector3 charGUIPos = charactersCamera.WorldToScreenPoint(target.BalloonContainer.position);
		Vector3 hudGUIPos = hudCamera.ScreenToWorldPoint(charGUIPos);
		hudGUIPos.z = 0;
		transform.position = hudGUIPos;
		// Flips only when the character's facing changes. The text is mirrored as well, and since
		// its parent is mirrored too, the two flips cancel and the text stays readable.
		if (Math.Abs(direction - target.Direction) > 0.01f) {
			direction = target.Direction;
			Vector3 v = transform.localScale;
			v.x = -1f * direction; transform.localScale = v;
			v = textMesh.transform.localScale;
			v.x = -1f * direction; textMesh.transform.localScale = v;
		}
		if (UseGlobalClick) {
			BoxCollider col = collider as BoxCollider;
			tk2dCamera tk2d = hudCamera.GetComponent<tk2dCamera>();
			Vector3 dim = new Vector3(tk2d.nativeResolutionWidth, tk2d.nativeResolutionHeight, 1);
			// The collider spans three times the HUD's native resolution, so a click anywhere
			// advances the balloon. Its center is offset by the balloon's own scale so it stays in
			// place when mirrored.
			col.size = new Vector3(tk2d.nativeResolutionWidth, tk2d.nativeResolutionHeight, 1f) * 3f;
			Vector3 hudCameraPosition = new Vector3(hudCamera.transform.position.x, hudCamera.transform.position.y);
			Vector3 center = Vector3.Scale(hudCameraPosition - transform.position + dim*0.5f, transform.localScale);
			col.center = center;
		}
	}

	protected void UpdateBalloonTimeout(float timeout) {
		// Killing the previous tween leaves at most one timeout pending.
		if (timeoutTween != null) {
			timeoutTween.kill();
		}
		if (timeout > 0f) {
			// A timeout of zero or less means the entry waits for a click.
			timeoutTween = TweenNano.delayedCall(timeout, o => GoToNextBalloonEntry());
		}
	}

	protected void UpdateBalloonText(string key) {
		string str = Loc.Get(key);
		int len = str.Length;
		// Texts of 80 characters or fewer wrap at 250, and longer ones at 500.
		bool isBigText = len <= 80;
		int textWidth = isBigText ? 250 : 500;
		textMesh.wordWrapWidth = textWidth;
		string finalText = textMesh.FormatText(str);
		// For 3 lines at width 250, the text sits at y 49 and the balloon measures 280 by 95.
		int lineBreakCycles = finalText.Count(c => c == '\n') + 1;
		textMesh.text = finalText;
		textMesh.Commit();
		Vector3 textPos = new Vector3(-(textWidth / 2f + 10f), lineBreakCycles * 10f + 19f, -15f);
		Vector2 tkbalDimensions = new Vector2(textWidth + 30f, lineBreakCycles * 20f + 35f);
		balloonText.localPosition = textPos;
		balloonSprite.dimensions = tkbalDimensions;
		if (!UseGlobalClick) {
			//Local balloon clickable area
			BoxCollider col = collider as BoxCollider;
			col.size = new Vector3(tkbalDimensions.x, tkbalDimensions.y);
			col.center = textPos;
		}
	}
	
	public void Localize() {
		// After the last entry currentEntry equals Entries.Length, so there is nothing to
		// relocalize.
		if (currentEntry >= Entries.Length) { return; }
		BalloonEntry entry = Entries[currentEntry];
		UpdateBalloonText(entry.LocalizationKey);
	}

}
