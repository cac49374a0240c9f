/*
 * Scales a claim icon by an AnimationCurve whose time runs at a quarter of real time, with a base
 * size of 0.26 for the actual claim and 0.2 otherwise.
 */
using UnityEngine;

public class ClaimSimbolEffect : MonoBehaviour {

	public AnimationCurve scale;

	public bool isActualClaim;

	private float time;

	protected void Awake(){
		time = 0;
	}

	protected void Update(){
		time+=Time.deltaTime/4f;

		if (isActualClaim) {
			transform.localScale = Vector3.one * 0.26f * scale.Evaluate(time);
		} else {
			transform.localScale = Vector3.one * 0.2f * scale.Evaluate(time);
		}
	}

	public void SetActive(bool value){
		isActualClaim = value;
	}



}
