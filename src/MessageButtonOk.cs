/*
 * Plays sound 0, then closes the open popups through PopupsManager.HidePopup.
 */
using UnityEngine;

public class MessageButtonOk : MonoBehaviour
{  
    public void onClick()
    {
        BE.BEUtil.instance.SoundPlay(0);
        PopupsManager.instance.HidePopup();
    }
}
