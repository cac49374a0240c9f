/*
 * Plays sound 0, then calls the slot scene's OnButtonMissile.
 */
using UnityEngine;

public class MissileButtonManager : MonoBehaviour
{
    public void Missile()
    {
        BE.BEUtil.instance.SoundPlay(0);
        BE.SceneSlotGame.instance.OnButtonMissile();
    }
}
