/*
 * Each frame, enables its Button only when the linked Advertising is ready: offerWallListo when
 * offerWall is set, otherwise isInterstitialReady.
 */
using UnityEngine;
using UnityEngine.UI;

public class botonScript : MonoBehaviour {
    public bool offerWall;
    public Advertising ad;
    Button esteBoton;
    void Awake()
    {
        esteBoton = gameObject.GetComponent<Button>();
    }
    private void Update()
    {
        if (offerWall)
        {
            esteBoton.interactable = ad.offerWallListo;
        }
        else
        {
            esteBoton.interactable = ad.isInterstitialReady;
        }        
    }
}
