/*
 * Shows a balloon once all the characters in TargetCharacters are inside this trigger at the same
 * time. Each character adds its Weights bits to currentWeight when it enters and removes them when
 * it leaves.
 */
using UnityEngine;
using Assets.Scripts.Model;

public class BalloonActivator : MonoBehaviour {
	
	[EnumMask(false)]
	public Weights TargetCharacters;
	public Transform TargetBalloon;
	public bool DeactivateOnTrigger = true;
	public bool IsActive = true;

	protected Weights currentWeight;
	protected BalloonController balloonController;

	void Start() {
		balloonController = TargetBalloon.GetComponent<BalloonController>();
	}

	void OnTriggerEnter(Collider other) {
		Character character = other.gameObject.GetComponent<Character>();
		if (character == null) { return; }
		// Presence is recorded even while inactive, so the set stays correct if IsActive is turned
		// back on.
		currentWeight |= character.Weight;
		if (!IsActive) {
			return;
		}
		// Fires only when every required bit is present; with a target of A and B, A alone inside
		// does nothing.
		if ((currentWeight & TargetCharacters) == TargetCharacters) {
			balloonController.ShowBalloon();
			if (DeactivateOnTrigger) {
				IsActive = false;
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		Character character = other.gameObject.GetComponent<Character>();
		if (character == null) { return; }
		currentWeight &= ~character.Weight;
	}

}
