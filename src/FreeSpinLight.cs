/*
 * Shows a free-spin light. TurnOn lights it at full alpha and stops Update. TurnOff restarts
 * Update, which fades the alpha along animationCurve and hides the image and glow once the last
 * key's time has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSpinLight : MonoBehaviour {

	private Image image;
	private Image glow;
	private float time;
	public AnimationCurve animationCurve;

	protected void Awake(){
		image = GetComponent<Image> ();
		glow = transform.FindChild ("FreeGlow").GetComponent<Image> ();
	}

	public void TurnOn(){
		this.image.enabled = true;
		this.glow.enabled = true;
		enabled = false;
		image.color = new Color (1f, 1f, 1f, 1f);
		time = 0;
	}

	public void TurnOff(){
		enabled = true;
		time = 0;
	}

	protected void Update(){
		time += Time.deltaTime;

		image.color = new Color (1, 1, 1, animationCurve.Evaluate(time));

		// The curve needs at least one key, or indexing keys throws.
		if (time > animationCurve.keys[animationCurve.length-1].time) {
			this.image.enabled = false;
			this.glow.enabled = false;
			this.enabled = false;
		}

	}



}
