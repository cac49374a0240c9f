/*
 * Controls a prize asteroid's animation state and its destruction effects. A small explosion swaps
 * the intact sprite for the broken one, and a big explosion marks the asteroid destroyed and
 * removes it in stages.
 */
using UnityEngine;

public class PrizeAsteroid : MonoBehaviour
{
    public PrizeAsteroidState state;
    protected ParticleSystem smallExplosion;
    protected ParticleSystem bigExplosion;
    protected ParticleSystem coinExplosion;
    protected Animator animator;
    public SpriteRenderer broken;

    protected void Awake()
    {
        // These child particle systems, and the broken sprite assigned in the inspector, must
        // exist.
        this.smallExplosion = transform.FindChild("ExplosionSmall").GetComponent<ParticleSystem>();
        this.bigExplosion = transform.FindChild("ExplosionBig").GetComponent<ParticleSystem>();
        this.coinExplosion = transform.FindChild("ExplosionCoins").GetComponent<ParticleSystem>();
        this.animator = GetComponent<Animator>();
        this.broken.enabled = false;
    }

    public void Evade()
    {
        this.animator.SetBool("Evade", true);
        this.state = PrizeAsteroidState.EVADING;
    }

    public void ShowUp()
    {
        this.animator.SetBool("ShowUp", true);
        this.state = PrizeAsteroidState.FLYING;
    }

    public void DestroyAsteroid()
    {
        Destroy(this.gameObject);
    }

    public void SmallExplosion()
    {
        GetComponent<AudioSource>().Play();
        this.smallExplosion.Play();
        this.broken.enabled = true;
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public void BigExplosion()
    {
        GetComponent<AudioSource>().Play();
        this.state = PrizeAsteroidState.DESTROYED;
        // Both sprites go after 1 second and the object after 5, so the coin and explosion
        // particles finish first.
        Destroy(GetComponent<SpriteRenderer>(), 1f);
        Destroy(this.broken.gameObject, 1f);
        this.coinExplosion.Play();
        this.bigExplosion.Play();
        Destroy(this.gameObject, 5f);
    }

    public void ShowUpFinish()
    {
        this.state = PrizeAsteroidState.IDLE;
        // Reports the finished entrance to the AsteroidGenerator so it shows the asteroid's HP.
        FindObjectOfType<AsteroidGenerator>().ShowAsteroidHP();
    }
}
