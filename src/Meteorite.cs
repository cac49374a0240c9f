/*
 * Drives a meteorite's animator and state, and forwards HP bar show, hide and restore requests to
 * the scene's AsteroidGenerator. DestroyMeteorite and Vanish both remove the object after a delay:
 * Vanish after 1 second, and DestroyMeteorite after about 6 seconds so the explosions can play.
 */
using UnityEngine;

public class Meteorite : MonoBehaviour
{
    public MeteoriteState state;
    public GameObject smallExplosion;
    public GameObject bigExplosion;
    public ParticleSystem coinExplosion;
    protected Animator animator;

    protected void Awake()
    {
        this.animator = GetComponent<Animator>();
    }

    public void ShowUp()
    {
        this.animator.SetBool("ShowUp", true);
        this.state = MeteoriteState.FLYING;
    }

    public void Hide()
    {
        this.animator.SetTrigger("Hide");
        this.state = MeteoriteState.HIDE;
    }

    public void Restore()
    {
        this.RestoreHPBar();
        this.state = MeteoriteState.IDLE;
    }

    public void DestroyMeteorite()
    {
        this.animator.SetBool("Hide", true);
        this.bigExplosion.SetActive(true);
        this.coinExplosion.Play();
        // Invoke looks the method up by name, so this runs the parameterless Destroy below, not
        // Object.Destroy.
        Invoke("Destroy", 1f);
    }

    public void Vanish()
    {
        this.animator.SetTrigger("Hide");
        Invoke("VanishDestroy", 1f);
    }

    protected void VanishDestroy()
    {
        Destroy(this.gameObject);
    }

    protected void Destroy()
    {
        this.bigExplosion.gameObject.SetActive(true);
        // The sprite goes after 1 second and the object after 5, so the particles keep playing
        // once the rock has disappeared.
        Destroy(GetComponent<SpriteRenderer>(), 1f);
        Destroy(this.gameObject, 5f);
    }

    public void ShowUpFinish()
    {
        this.state = MeteoriteState.IDLE;
        FindObjectOfType<AsteroidGenerator>().ShowMeteoriteHPBar();
    }

    public void HideHPBar()
    {
        FindObjectOfType<AsteroidGenerator>().HideMeteoriteHPBar();
    }

    public void RestoreHPBar()
    {
        FindObjectOfType<AsteroidGenerator>().RestoreMeteoriteHPBar();
    }
}
