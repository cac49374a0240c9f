/*
 * Fills the frenzy bar one step per IncreaseBar call, copies it into GameProperties, and swaps
 * frenzyObjects and normalObjects on or off when the bar is full.
 */
using UnityEngine;

public class FrenzyMode : MonoBehaviour {

	private const float INCREASE_STEP = 0.07f;

	public const int FRENZY_MULTIPLIER = 5;

	private float currentBarValue;

	public GameObject[] frenzyObjects;
	public GameObject[] normalObjects;

	private LoadingBar bar;

	protected void Awake(){
		bar = GameObject.Find ("ExpBar/BarFiller").GetComponent<LoadingBar>();
	}

	protected void Start(){
		currentBarValue = GameProperties.instance.frenzyBar;
		bar.SetBarValue (currentBarValue);
		CheckEffects ();
	}

	public void IncreaseBar(){
		if (GameProperties.instance.inFrenzyMode) {
			currentBarValue = 0;
			GameProperties.instance.frenzyBar = currentBarValue;
		} else {
			// From 0, the bar reaches 0.98 after 14 steps and 1.0 on the 15th, where Clamp01 makes
			// the equality below hold exactly. The next call while in frenzy resets the bar to 0.
			currentBarValue = Mathf.Clamp01 (currentBarValue + INCREASE_STEP);
			GameProperties.instance.frenzyBar = currentBarValue;
		}
		bar.SetBarValue (GameProperties.instance.frenzyBar);
		GameProperties.instance.inFrenzyMode = currentBarValue == 1.0f;

		CheckEffects ();
	}

	protected void CheckEffects(){
		for (int i = 0; i < frenzyObjects.Length; i++) {
			frenzyObjects [i].SetActive(GameProperties.instance.inFrenzyMode);
		}
		for (int i = 0; i < normalObjects.Length; i++) {
			normalObjects [i].SetActive(!GameProperties.instance.inFrenzyMode);
		}
	}
}
