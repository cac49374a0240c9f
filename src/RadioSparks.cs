/*
 * Plays its particles at random points near its starting spot: first 10 to 13.5 seconds after
 * Awake, then every 1.5 to 3 seconds indefinitely.
 */
using UnityEngine;

public class RadioSparks : MonoBehaviour
{
    protected ParticleSystem particles;
    protected Vector3 iniPos;

    protected void Awake()
    {
        this.iniPos = transform.localPosition;
        particles = GetComponent<ParticleSystem>();
        Invoke("Init", 10f);
    }

    protected void Init()
    {
        Invoke("PlayParticles", Random.Range(1f, 3.5f));
    }

    protected void PlayParticles()
    {          
        // The offset lies within 4 units in any direction, z included.
        transform.localPosition = this.iniPos + Random.insideUnitSphere * 4f; 
        particles.Play();
        Invoke("PlayParticles", Random.Range(1.5f, 3f));
    }
}
