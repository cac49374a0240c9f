/*
 * Plays sound 0, then calls the slot scene's CancelLogin.
 */
using UnityEngine;

public class LoginButtonCancel : MonoBehaviour
{
    public void CancelLogin()
    {
        BE.BEUtil.instance.SoundPlay(0);
        BE.SceneSlotGame.instance.CancelLogin();
    }
}
