/*
 * Reports characters entering, staying in and leaving a trigger, and tracks who is present as
 * Weights bits so that each character enters only once. A collider tagged DisableTriggerActivator
 * turns it off when it enters or stays and turns it back on when it leaves; while off, other
 * events are ignored. While a character is inside, its ActiveChanged event is watched, so
 * deactivating that character counts as leaving.
 */
using UnityEngine;
using Assets.Scripts.Model;

public class TriggerActivator : MonoBehaviour {

	public delegate void TriggerActivatorEventHandler(TriggerActivator target, Character character);
	public event TriggerActivatorEventHandler TriggerEnter;
	public event TriggerActivatorEventHandler TriggerStay;
	public event TriggerActivatorEventHandler TriggerExit;
	public bool IsEnabled { get; private set; }

	private Weights currentWeight;

	void Awake() {
		IsEnabled = true;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "DisableTriggerActivator") {
			IsEnabled = false;
			return;
		}
		if (!IsEnabled) { return; }
		Character character = other.GetComponent<Character>();
		if (character == null) { return; }
		// A character whose bits are already set is ignored, so a second collider on the same
		// character does not raise TriggerEnter again.
		bool found = ((currentWeight & character.Weight) != 0);
		if (found) { return; }
		currentWeight |= character.Weight;
		// Removed again on exit, so a character that enters again holds one handler.
		character.ActiveChanged += OnCharacterActiveChanged;
		if (TriggerEnter != null) {
			TriggerEnter(this, character);
		}
	}

	void OnCharacterActiveChanged(Character character) {
		bool found = ((currentWeight & character.Weight) != 0);
		if (found && !character.IsActive) {
			// Routes through OnTriggerExit with the character's collider, which clears its bits,
			// unsubscribes and raises TriggerExit.
			OnTriggerExit(character.collider);
		}
	}

	void OnTriggerStay(Collider other) {
		if (other.tag == "DisableTriggerActivator") {
			IsEnabled = false;
			return;
		}
		if (!IsEnabled) { return; }
		Character character = other.GetComponent<Character>();
		if (character != null && TriggerStay != null) {
			TriggerStay(this, character);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "DisableTriggerActivator") {
			IsEnabled = true;
			return;
		}
		if (!IsEnabled) { return; }
		Character character = other.GetComponent<Character>();
		if (character == null) { return; }
		currentWeight &= ~character.Weight;
		character.ActiveChanged -= OnCharacterActiveChanged;
		if (TriggerExit != null) {
			TriggerExit(this, character);
		}
	}

}
