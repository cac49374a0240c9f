/*
 * Animates the player's ship through animator flags, fires missiles from a child point and draws a
 * fading laser line to the prize asteroid. Shoot starts the line, and Update fades its material
 * alpha along colorCurve.
 */
using UnityEngine;

public class Ship : MonoBehaviour
{
    protected LineRenderer line;
    protected bool shootEnable;
    public AnimationCurve colorCurve;
    protected float colorTime;
    protected Animator animator;
    public Transform missile;
    public Transform missilePoint;

    protected void Awake()
    {
        this.animator = GetComponent<Animator>();
        line = GetComponent<LineRenderer>();
        line.enabled = false;
        // Replaces any inspector value with the child named MissilePoint.
        this.missilePoint = transform.FindChild("MissilePoint");
    }

    protected void Start()
    {
        this.ShowUp();
    }

    protected void Update()
    {
        if (this.shootEnable)
        {
            // The curve needs at least one key; time runs at double speed, so a curve ending at 1
            // fades out in half a second.
            if (this.colorTime > this.colorCurve.keys[this.colorCurve.length - 1].time)
            {
                Color color = line.material.GetColor("_TintColor");
                // Past the curve's end, the line stays enabled but fully transparent.
                color.a = 0f;
                line.material.SetColor("_TintColor", color);
            }
            else
            {
                Color color = line.material.GetColor("_TintColor");
                color.a = this.colorCurve.Evaluate(this.colorTime);
                line.material.SetColor("_TintColor", color);
                this.colorTime += Time.deltaTime * 2;
            }
        }
    }

    public void FightAsteroid()
    {
        // Clears every other flag, WinPrize included, so only Fighting stays set.
        this.animator.SetBool("Fighting", true);
        this.animator.SetBool("Evade", false);
        this.animator.SetBool("WinPrize", false);
        this.animator.SetBool("ShowUp", false);
        this.animator.SetBool("StandBy", false);
    }

    public void EvadeAsteroid()
    {
        this.animator.SetBool("Fighting", false);
        this.animator.SetBool("Evade", true);
        this.animator.SetBool("StandBy", true);
    }

    public void ToStandBy()
    {
        this.animator.SetBool("StandBy", true);
    }

    public void Win()
    {
        this.animator.SetBool("WinPrize", true);
        this.animator.SetBool("Fighting", false);
        // WinPrize stays set until FightAsteroid clears it.
        Invoke("ShowUp", 3f);
    }

    public void ShowUp()
    {
        this.animator.SetBool("ShowUp", true);
        this.animator.SetBool("StandBy", true);
    }

    public void ShootMissile()
    {
        // The spawned missile flies on its own and finds the meteorite itself.
        Instantiate(this.missile, this.missilePoint.position, Quaternion.identity);
        BE.BEUtil.instance.SoundPlay(5);
    }

    public void Shoot()
    {
        // Without a prize asteroid in the scene, the shot does nothing.
        if (FindObjectOfType<PrizeAsteroid>() != null)
        {
            GetComponent<AudioSource>().Play();
            this.shootEnable = true;
            this.colorTime = 0f;

            line.SetVertexCount(2);
            line.SetPosition(0, transform.position);
            line.SetPosition(1, FindObjectOfType<PrizeAsteroid>().transform.position);
            line.enabled = true;
        }
    }
}
