/*
 * Spawns the backdrop's asteroids and meteorite and keeps the two HP bars in step with them.
 * Background asteroids respawn on their own every few seconds, at heights between IniPoint and
 * EndPoint. The prize asteroid and the meteorite start at IniPoint on the PrizeAsteroidPoint
 * height. The current prize asteroid and meteorite are kept so that later calls act on them, and
 * each call checks their state first so an animation starts only from a matching state.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class AsteroidGenerator : MonoBehaviour {

	public Transform randomAsteroidPrefab;
	public Transform prizeAsteroidPrefab;
	public Transform meteoritePrefab;

	public HPBar asteroidHPBar;
	public HPBar meteoriteHPBar;

	private Transform iniPoint;
	private Transform endPoint;
	private Transform prizeAsteroidPoint;

	private PrizeAsteroid currentPrizeAsteroid;
	private Meteorite currentMeteorite;

	/// <summary>
	/// Needs children named IniPoint, EndPoint and PrizeAsteroidPoint; both bars start hidden.
	/// </summary>
	protected void Awake(){
		iniPoint = transform.FindChild ("IniPoint");
		endPoint = transform.FindChild ("EndPoint");
		prizeAsteroidPoint = transform.FindChild ("PrizeAsteroidPoint");
		asteroidHPBar.gameObject.SetActive (false);
		meteoriteHPBar.gameObject.SetActive (false);
	}

	protected void Start(){
		NewAsteroid ();
	}

	/// <summary>
	/// Reschedules itself at the end, so after Start one asteroid spawns every 2 to 4 seconds for
	/// the object's lifetime.
	/// </summary>
	protected void NewAsteroid(){
		Vector3 ini = iniPoint.position;
		ini.y = Random.Range(iniPoint.position.y,endPoint.position.y);
		AutoMoveAndRotate amr = ((Transform)Instantiate (randomAsteroidPrefab, ini, Quaternion.identity)).GetComponent<AutoMoveAndRotate>();
		amr.transform.SetParent (this.transform);

		float rng = 1.0f;

		// Asteroids within 35 units of the prize lane are shrunk, slowed and darkened: for rng
		// 0.7, scale, both speeds and the colour channels all become 70 percent. All other
		// asteroids grow by a factor of 1 to 1.5 with no tint.
		if (Mathf.Abs (prizeAsteroidPoint.position.y - ini.y) < 35) {
			rng = Random.Range (0.6f, 0.85f);
			amr.transform.localScale*= rng;
			amr.moveUnitsPerSecond.value*= rng;
			amr.rotateDegreesPerSecond.value*= rng;
			amr.GetComponent<SpriteRenderer> ().color = new Color (rng, rng, rng, 1.0f);
		} else {
			rng = Random.Range (1.0f, 1.5f);
			amr.transform.localScale*= rng;
			amr.moveUnitsPerSecond.value*= rng;
			amr.rotateDegreesPerSecond.value*= rng;
		}

		Invoke ("NewAsteroid", Random.Range (2f, 4f));
	}

	public void NewMeteorite(){
		Vector3 ini = iniPoint.position;
		ini.y = prizeAsteroidPoint.position.y ;
		// Unlike background asteroids, this one is not parented to the generator.
		currentMeteorite = ((Transform)Instantiate (meteoritePrefab, ini, Quaternion.identity)).GetComponent<Meteorite>();
		currentMeteorite.ShowUp ();
	}

	public void NewAsteroidPrize() {
		Vector3 ini = iniPoint.position;
		ini.y = prizeAsteroidPoint.position.y;
		currentPrizeAsteroid = ((Transform)Instantiate (prizeAsteroidPrefab, ini, Quaternion.identity)).GetComponent<PrizeAsteroid>();
		currentPrizeAsteroid.ShowUp ();
	}

	public void DeleteAsteroid(){
		if (currentPrizeAsteroid != null) {
			PrizeEvade ();
		}
	}

	public void SmallExplosion(){
		if (currentPrizeAsteroid != null  && currentPrizeAsteroid.state == PrizeAsteroidState.IDLE) {
			currentPrizeAsteroid.SmallExplosion ();
		}
	}

	public void BigExplosion(){
		if (currentPrizeAsteroid != null && currentPrizeAsteroid.state	== PrizeAsteroidState.IDLE) {
			currentPrizeAsteroid.BigExplosion();
			HideAsteroidHPBar ();
		}
	}

	/// <summary>
	/// The meteorite bar comes back whenever meteoriteState is set, even if no prize asteroid was
	/// idle.
	/// </summary>
	public void PrizeEvade(){
		if (currentPrizeAsteroid != null && currentPrizeAsteroid.state	== PrizeAsteroidState.IDLE) {
			currentPrizeAsteroid.Evade();
			HideAsteroidHPBar ();
		} 
		if (GameProperties.instance.meteoriteState) {
			RestoreMeteoriteHPBar ();
		}
	}

	public void HideMeteorite(){
		if (currentMeteorite != null && currentMeteorite.state != MeteoriteState.HIDE) {
			currentMeteorite.Hide ();
		}
	}

	public void VanishMeteorite(){
		if (currentMeteorite != null && currentMeteorite.state == MeteoriteState.IDLE) {
			currentMeteorite.Vanish ();
		}
	}

	public void RestoreMeteorite(){
		if (currentMeteorite != null && currentMeteorite.state == MeteoriteState.HIDE) {
			currentMeteorite.Restore ();
		}
	}

	public void SetAsteroidHPBar(float value){
		asteroidHPBar.gameObject.SetActive (true);
		asteroidHPBar.SetHP (value);
	}

	public void SetMeteoriteHPBar(float value, bool showBar){
		meteoriteHPBar.gameObject.SetActive (showBar);
		meteoriteHPBar.SetHP (value);
		// Zero HP hides the bar even when showBar is true.
		if (value == 0) {
			HideMeteoriteHPBar ();
		}
	}

	public void DestroyMeteorite(){
		// Expects NewMeteorite to have run first, since currentMeteorite is used without a null
		// check.
		currentMeteorite.DestroyMeteorite ();
	}

	public void ShowAsteroidHP(){
		asteroidHPBar.gameObject.SetActive (true);
		asteroidHPBar.SetHP (1.0f);
		meteoriteHPBar.gameObject.SetActive (false);
	}

	public void HideAsteroidHPBar(){
		asteroidHPBar.gameObject.SetActive (false);
	}

	public void ShowMeteoriteHPBar(){
		meteoriteHPBar.gameObject.SetActive (true);
		// Resets the asteroid bar to full before hiding it, so a later SetActive alone shows it
		// full.
		asteroidHPBar.SetHP (1.0f);
		asteroidHPBar.gameObject.SetActive (false);
	}

	public void RestoreMeteoriteHPBar(){
		meteoriteHPBar.gameObject.SetActive (true);
		asteroidHPBar.gameObject.SetActive (false);
	}

	public void HideMeteoriteHPBar(){
		meteoriteHPBar.gameObject.SetActive (false);
	}
}
