/*
 * Sets a sibling Slider's value as the HP display.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPBar : MonoBehaviour
{
    protected Slider slider;

    protected void Awake()
    {
        this.slider = GetComponent<Slider>();
    }

    public void SetHP(float hp)
    {
        // Covers SetHP being called before Awake has run.
        if (this.slider == null)
        {
            this.slider = GetComponent<Slider>();
        }
        
        this.slider.value = hp;
    }
}
