/*
 * Flies a missile to the right with growing speed. Once it is within 85 units of the meteorite on
 * x, it spawns an explosion, reports the impact and removes itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    protected Meteorite meteorite;
    public Transform explosionPrefab;
    protected float aceleration = 1f;

    public void Awake()
    {
        this.meteorite = FindObjectOfType<Meteorite>();
    }

    protected void Update()
    {
        // Speed starts at 1 and gains 300 per second, so after 1 second it is about 301 units per
        // second.
        transform.position += Vector3.right * Time.deltaTime * this.aceleration;
        this.aceleration += 300f * Time.deltaTime;

        if (Mathf.Abs(transform.position.x - this.meteorite.transform.position.x) < 85f)
        {
            Instantiate(this.explosionPrefab, transform.position, Quaternion.identity);
            BE.SceneSlotGame.instance.OnMissileImpact();
            // The sound plays apart from the missile, which is destroyed in the same frame.
            AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
            Destroy(gameObject);
        }
    }
}
