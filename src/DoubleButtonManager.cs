/*
 * Runs the Double button: each press plays a sound, calls the scene's double and locks the button
 * for 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using BE;

public class DoubleButtonManager : MonoBehaviour {

	private bool _secondDouble;

	private Button button;

	private bool buttonEnable = true;

	private Advertising advertising;

	protected void Awake(){
		advertising = FindObjectOfType<Advertising>();
		button = GetComponent<Button>();
	}

	protected void Update(){
		if (advertising != null) {
			// A second double can be clicked only when an interstitial is ready, and pressing it
			// then shows the interstitial. Without Advertising, only the 2-second lock applies.
			button.interactable = buttonEnable && ((!secondDouble) || (secondDouble && advertising.isInterstitialReady));
		} else {
			button.interactable = buttonEnable;
		}
	}


	public void Double(){
		if (advertising != null) {
			if (secondDouble && advertising.isInterstitialReady) {
				advertising.ShowInterstitial ();
			}
		}
		BEUtil.instance.SoundPlay (0);
		buttonEnable = false;
		Invoke ("EnableButton", 2f);
		SceneSlotGame.instance.OnButtonDouble ();
	}



	protected void EnableButton(){
		buttonEnable = true;
	}

	public bool secondDouble {
		get {
			return _secondDouble;
		}
		set {
			_secondDouble = value;
		}
	}



}
