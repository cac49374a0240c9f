/*
 * Flickers a random capital letter and digit every 0.1 seconds for 2 seconds after each
 * StartAnimation.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadioNumbers : MonoBehaviour
{
    protected Text letterText;
    protected Text digitText;

    protected void Awake()
    {
        this.letterText = transform.FindChild("Text_0").GetComponent<Text>();
        this.digitText = transform.FindChild("Text_1").GetComponent<Text>();
    }

    public void StartAnimation()
    {
        enabled = true;
        InvokeRepeating("ChangeCharacter", 0.1f, 0.1f);
        Invoke("StopAnimation", 2f);
    }

    protected void ChangeCharacter()
    {
        // Integer Random.Range excludes its maximum, so this picks A to Z and 0 to 9.
        this.letterText.text = ((char)(65 + Random.Range(0, 26))).ToString();
        this.digitText.text = ((char)(48 + Random.Range(0, 10))).ToString();
    }

    protected void StopAnimation()
    {
        // CancelInvoke with no argument stops every pending invoke on this component.
        CancelInvoke();
    }
}
