/*
 * Drives the space-battle visuals by passing game events to AsteroidGenerator, Ship and
 * CameraBehaviour, each found once in Awake. The state field records whether the scene is fighting
 * the prize asteroid or the meteorite, and it gates EvadePrize. After a prize shot resolves,
 * GameProperties.instance.meteoriteState decides whether a hidden meteorite is restored and which
 * fighting state is set. Some reactions are delayed by calling Invoke on the ship with a method
 * name.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour{

	private AsteroidGenerator asteroidGenerator;
	private Ship ship;
	public AnimationManagerState state;
	private CameraBehaviour cameraShake;

	protected void Awake(){
		cameraShake = FindObjectOfType<CameraBehaviour>();
		asteroidGenerator = FindObjectOfType<AsteroidGenerator>();
		ship =  FindObjectOfType<Ship>();
		state = AnimationManagerState.FLYING;
	}

	/// <summary>
	/// HideMeteorite runs last and sets FIGHTING_ASTEROID again, so the meteorite is pushed aside
	/// while the prize asteroid is fought.
	/// </summary>
	public void InstancePrizeAsteroid(){
		asteroidGenerator.NewAsteroidPrize ();
		ship.FightAsteroid ();
		state = AnimationManagerState.FIGHTING_ASTEROID;
		HideMeteorite ();
	}

	public void InstancePrizeMeteorite(){
		asteroidGenerator.NewMeteorite();
		// The new meteorite starts at full HP with its bar kept hidden.
		SetMeteoriteHP (1.0f,false);
		state = AnimationManagerState.FIGHTING_METEORITE;
	}

	public void ShotMissiles(){
		ship.ShootMissile ();
	}

	public void HideMeteorite(){
		asteroidGenerator.HideMeteorite ();
		state = AnimationManagerState.FIGHTING_ASTEROID;
	} 

	public void RestoreMeteorite(){
		asteroidGenerator.RestoreMeteorite ();
		state = AnimationManagerState.FIGHTING_METEORITE;
	}

	public void SetMeteoriteHP(float value,bool showBar = true){
		asteroidGenerator.SetMeteoriteHPBar (value,showBar);
	}

	public void DestroyMeteorite(){
		cameraShake.Shake();
		asteroidGenerator.DestroyMeteorite();
	}

	public void VanishMeteorite(){
		asteroidGenerator.VanishMeteorite ();
	}

	public void WinPrize(){
		ship.Win();
	}

	public void ShootForTakePrize(){
		cameraShake.Shake();
		ship.Shoot();
		// The ship's Win is called by name 1.5 seconds later rather than at once.
		ship.Invoke("Win",1.5f);
		asteroidGenerator.BigExplosion();
		if (GameProperties.instance.meteoriteState) {
			state = AnimationManagerState.FIGHTING_METEORITE;
			asteroidGenerator.RestoreMeteorite ();
		} else {
			state = AnimationManagerState.FIGHTING_ASTEROID;
		}
	}

	public void ShootForDoubleDestroy(){
		cameraShake.Shake();
		ship.Shoot();
		asteroidGenerator.BigExplosion();
		if (GameProperties.instance.meteoriteState) {
			state = AnimationManagerState.FIGHTING_METEORITE;
			asteroidGenerator.RestoreMeteorite ();
		} else {
			state = AnimationManagerState.FIGHTING_ASTEROID;
		}
	}

	public void ShootForDoublePrizeHit(){
		ship.Shoot();
		asteroidGenerator.SmallExplosion();
		asteroidGenerator.SetAsteroidHPBar(0.5f);
	}

	public void ShootForDoublePrizeMiss(){
		ship.Shoot();
		asteroidGenerator.PrizeEvade();
		// Only EvadeAsteroid is scheduled here; unlike EvadePrize, no FightAsteroid follows.
		ship.Invoke("EvadeAsteroid",0.25f);
		if (GameProperties.instance.meteoriteState) {
			state = AnimationManagerState.FIGHTING_METEORITE;
			asteroidGenerator.RestoreMeteorite ();
		} else {
			state = AnimationManagerState.FIGHTING_ASTEROID;
		}
		asteroidGenerator.HideAsteroidHPBar ();
	}

	public void EvadePrize(){
		// This does nothing while fighting the meteorite; otherwise the ship goes back to
		// FightAsteroid 4 seconds after evading.
		if (state == AnimationManagerState.FIGHTING_ASTEROID) {
			ship.EvadeAsteroid ();
			ship.Invoke ("FightAsteroid", 4.0f);
			asteroidGenerator.PrizeEvade ();
		}
	}
}
