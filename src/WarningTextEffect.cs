/*
 * Cycles a text's color through the gradient twice per second, jumping from the gradient's end
 * straight back to its start.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningTextEffect : MonoBehaviour
{
    public Gradient gradientColor;
    protected Text text;
    protected float time;

    protected void Awake()
    {
        this.text = GetComponent<Text>();
    }

    protected void Update()
    {
        this.time += 2f * Time.deltaTime;
        this.text.color = gradientColor.Evaluate(this.time % 1f);
    }
}
