/*
 * Passes a Claim button click on to the scene's OnButtonClaim.
 */
using UnityEngine;

public class ClaimButtonManager : MonoBehaviour {

	public void Claim(){
		BE.SceneSlotGame.instance.OnButtonClaim();
	}
}
