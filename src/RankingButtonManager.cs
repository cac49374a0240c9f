/*
 * Disables the ranking button at Start when no email is stored, and forwards clicks, with sound 0,
 * to the slot scene.
 */
using UnityEngine;

public class RankingButtonManager : MonoBehaviour
{
    public void Start()
    {
        if (GameProperties.instance.userEmail == string.Empty)
        {
            this.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    public void Ranking()
    {
        BE.BEUtil.instance.SoundPlay(0);
        BE.SceneSlotGame.instance.onButtonRanking();
    }
}
