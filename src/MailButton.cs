/*
 * Plays sound 0, then calls the slot scene's ShareByMail.
 */
using UnityEngine;

public class MailButton : MonoBehaviour
{
    public void Mail()
    {
        BE.BEUtil.instance.SoundPlay(0);
        BE.SceneSlotGame.instance.ShareByMail();
    }
}
