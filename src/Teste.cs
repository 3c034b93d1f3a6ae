/*
 * Walks the object 700 units to the right at 2.5 units per frame with a walk animation, then
 * switches to idle once it arrives.
 */
using UnityEngine;
using SmoothMoves;

public class Teste : MonoBehaviour {
	
	public BoneAnimation Ini;
	private bool parou=false;
	private float final;

	void Start () {
		final=transform.position.x + 700;
	}

	void Update () {
		if(parou==false){
		Ini.Play("AndaTeste");
		transform.position=new Vector3(Mathf.MoveTowards(transform.position.x,final,2.5f)
		                               ,transform.position.y,transform.position.z);
		}
		// Exact equality works here because MoveTowards returns the target exactly once it is
		// within one step.
		if(transform.position.x==final){
			parou=true;
			Ini.Play("IdleTeste");
		}
	}

}
