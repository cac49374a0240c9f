/*
 * Plays sound 0, then calls the slot scene's ShareToFacebook.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour
{
    public void Facebook()
    {
        BE.BEUtil.instance.SoundPlay(0);
        BE.SceneSlotGame.instance.ShareToFacebook();
    }
}
