using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spin button: usable while the game is ready; its lights show the player's free spins.
/// </summary>
public class SpinButtonManager : MonoBehaviour {

	public bool gameReady = true;
	private Button button;
	private FreeSpinLight[] lights;

	protected void Awake(){
		button = GetComponent<Button>();
		lights = GetComponentsInChildren<FreeSpinLight>();
	}

	protected void Start(){
		UpdateFreeSpins();
	}

	protected void Update(){
		button.interactable = gameReady;
	}

	public void Spin(){
		gameReady = false;
		BE.BEUtil.instance.SoundPlay(0);
		BE.SceneSlotGame.instance.OnButtonSpin();
	}

	public void UpdateFreeSpins(){
		for(int i=0;i<lights.Length;i++){
			if(i < GameProperties.instance.freeSpins){
				lights[i].TurnOn();
			}else{
				lights[i].TurnOff();
			}
		}
	}
}
