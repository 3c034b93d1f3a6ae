/*
 * Caches the WeightScaleControler on the same object at Start.
 */
using UnityEngine;

public class WeightScaleActivator : MonoBehaviour {

	void Start () {
		weightScaleControler = GetComponent<WeightScaleControler>();
	}

	WeightScaleControler weightScaleControler;


}
