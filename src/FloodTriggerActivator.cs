/*
 * Forwards trigger entries and exits of colliders tagged FloodEffect to subscribers, passing the
 * FloodTriggerController on that collider.
 */
using UnityEngine;

public class FloodTriggerActivator : MonoBehaviour {

	public delegate void FloodTriggerActivatorEventHandler(FloodTriggerController triggerController);
	public event FloodTriggerActivatorEventHandler TriggerEnter;
	public event FloodTriggerActivatorEventHandler TriggerExit;

	void Awake () {
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag != "FloodEffect") { return; }
		FloodTriggerController trigger = other.GetComponent<FloodTriggerController>();
		// Tagged colliders without a controller are ignored, as are events that no one has
		// subscribed to.
		if (trigger != null && TriggerEnter != null) {
			TriggerEnter(trigger);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag != "FloodEffect") { return; }
		FloodTriggerController trigger = other.GetComponent<FloodTriggerController>();
		if (trigger != null && TriggerExit != null) {
			TriggerExit(trigger);
		}
	}

}
