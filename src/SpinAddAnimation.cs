/*
 * Blinks a white Image every half second: the first Flip sets alpha to 1, the next to 0, and so
 * on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinAddAnimation : MonoBehaviour
{
    protected Image image;
    protected int visibility;

    protected void Awake()
    {
        this.image = GetComponent<Image>();
    }

    protected void Start()
    {
        InvokeRepeating("Flip", 0.5f, 0.5f);
    }

    protected void Flip()
    {
        this.visibility++;
        this.image.color = new Color(1, 1, 1, this.visibility % 2);
    }
}
