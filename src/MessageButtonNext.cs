/*
 * On click, plays sound 0, then calls PopupsManager.NextPageMessage.
 */
using UnityEngine;

public class MessageButtonNext : MonoBehaviour
{
    public void onClick() {
        BE.BEUtil.instance.SoundPlay(0);
        PopupsManager.instance.NextPageMessage();
    }
}
