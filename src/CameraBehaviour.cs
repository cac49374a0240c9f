using UnityEngine;

/// <summary>
/// Shakes the camera for a moment around where it stands.
/// </summary>
public class CameraBehaviour : MonoBehaviour {

	public float shakeTime = 0.5f;
	public float shakeAmount = 5f;
	private Vector3 iniPos;
	private float timeLeft;

	protected void Awake(){
		iniPos = transform.localPosition;
	}

	protected void Update(){
		if(timeLeft > 0){
			timeLeft -= Time.deltaTime;
			transform.localPosition = timeLeft > 0 ? iniPos + Random.insideUnitSphere * shakeAmount : iniPos;
		}
	}

	public void Shake(){
		timeLeft = shakeTime;
	}
}
