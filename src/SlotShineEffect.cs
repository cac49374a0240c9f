/*
 * Turns on every child AutoMoveAndRotate for a shine effect, and turns them off 5 seconds after
 * the latest Play.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class SlotShineEffect : MonoBehaviour
{
    protected AutoMoveAndRotate[] shines;

    protected void Awake()
    {
        this.shines = GetComponentsInChildren<AutoMoveAndRotate>();
    }

    public void Play()
    {
        for (int i = 0; i < this.shines.Length; i++)
        {
            this.shines[i].Reset();
            this.shines[i].enabled = true;
        }

        // Cancelling first means a repeated Play extends the effect rather than stopping it early.
        CancelInvoke("Stop");
        Invoke("Stop", 5f);
    }

    protected void Stop()
    {
        for (int i = 0; i < this.shines.Length; i++)
        {
            this.shines[i].enabled = false;
        }
    }
}
