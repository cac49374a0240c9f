/*
 * Scales its object by a curve of elapsed time multiplied by frecuency, applied to the starting
 * scale; with frecuency 2, the curve reaches time 1 after half a second.
 */
using UnityEngine;

public class ScaleCurve : MonoBehaviour
{
    public AnimationCurve curve;
    protected float time;
    protected Vector3 iniScale;
    public float frecuency = 1f;

    protected void Awake()
    {
        this.iniScale = transform.localScale;
    }

    protected void Update()
    {
        this.time += Time.deltaTime * this.frecuency;
        transform.localScale = this.iniScale * this.curve.Evaluate(this.time);

    }
}
