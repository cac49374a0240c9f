/*
 * Runs the startup handshake and the payment flow. It answers APIRequest callbacks named by method
 * string and shows results through PopupsManager. Start splits the loading bar into three parts
 * and feeds a built-in chance table through CheckGameVersionCallback into CheckTableCallback,
 * which sets ChancesTable and then asks for the user's claims. Pay waits for a login when no email
 * is known, and amountToPay keeps the amount until the pay callback clears it. Meteorite damage is
 * counted locally, and destroying the meteorite pays its prize.
 */
using UnityEngine;
using System.Text;
using System;
using BE;

public class ConnectionManager : MonoBehaviour {

    public const string GAME_ID = "YOUR_GAME_ID";
    public const string SOURCE = "";
		
	/// <summary>
	/// Set by each Awake, so the last instance to wake is the one that instance returns.
	/// </summary>
	public static ConnectionManager _instance;
	public string unique_id;
	private Advertising advertising;

	private string urlForUpdate;

	/// <summary>
	/// Survives a login detour so PayAffterLogin can resend it; every pay callback resets it to 0.
	/// </summary>
	private float amountToPay;

	public static ConnectionManager instance{
		get{
			return _instance;
		}
	}

	protected void Awake(){
		_instance = this;
		advertising = FindObjectOfType<Advertising>();
		// A stored id is reused; otherwise GetUniqueID makes one and saves it.
		if(PlayerPrefs.HasKey("unique_id")){
			unique_id = PlayerPrefs.GetString("unique_id");
		} else {
			unique_id = GetUniqueID();
		}
	}

	protected void Start(){
		// On success, three LoadPartitionLoadingBar calls fill these three parts: one in
		// CheckTableCallback, one after it in CheckGameVersionCallback, and the last one here.
		PopupsManager.instance.SetPartitionsLoadingBar(3);
        CheckGameVersionCallback(null);
        PopupsManager.instance.LoadPartitionLoadingBar();
    }


	/// <summary>
	/// The data argument is not read, so every call, including the reply to Reconnect, reloads the
	/// built-in table below.
	/// </summary>
	public void CheckGameVersionCallback(JSONObject data){

        Debug.Log("Version Checked: 1.1");
        JSONConnector jc = new JSONConnector();
        string newjson = "[{\"success\":1,\"error_message\":\"\",\"name\":\"Spin\",\"id\":1,\"type\":\"Amount\",\"values\":[{\"id\":1,\"p\":0.18,\"v\":\"15\",\"r\":15},{\"id\":2,\"p\":0.18,\"v\":\"40\",\"r\":40},{\"id\":3,\"p\":0.18,\"v\":\"50\",\"r\":50},{\"id\":4,\"p\":0.18,\"v\":\"90\",\"r\":90},{\"id\":5,\"p\":0.18,\"v\":\"160\",\"r\":160},{\"id\":6,\"p\":0.05,\"v\":\"240\",\"r\":240},{\"id\":7,\"p\":0.03,\"v\":\"400\",\"r\":400},{\"id\":8,\"p\":0.02,\"v\":\"1600\",\"r\":1600}],\"currency\":\"SAT\"},{\"success\":1,\"error_message\":\"\",\"name\":\"Double\",\"id\":2,\"type\":\"Multiplier\",\"values\":[{\"id\":2,\"p\":0.5,\"v\":\"Nothing\",\"r\":0},{\"id\":1,\"p\":0.5,\"v\":\"Double\",\"r\":2}]},{\"success\":1,\"error_message\":\"\",\"name\":\"Meteorite\",\"id\":3,\"type\":\"Block\",\"values\":[{\"e\":10,\"id\":1,\"p\":0.5,\"v\":\"Tiny\",\"r\":50},{\"e\":20,\"id\":2,\"p\":0.25,\"v\":\"Small\",\"r\":100},{\"e\":30,\"id\":3,\"p\":0.13,\"v\":\"Normal\",\"r\":150},{\"e\":40,\"id\":4,\"p\":0.08,\"v\":\"Big\",\"r\":200},{\"e\":60,\"id\":5,\"p\":0.04,\"v\":\"Huge\",\"r\":300}]},{\"success\":1,\"error_message\":\"\",\"name\":\"Hit\",\"id\":4,\"type\":\"Power\",\"values\":[{\"id\":1,\"p\":0.5,\"v\":\"1 Hit Damage\",\"r\":1},{\"id\":2,\"p\":0.25,\"v\":\"2 Hit Damage\",\"r\":2},{\"id\":3,\"p\":0.13,\"v\":\"3 Hit Damage\",\"r\":3},{\"id\":4,\"p\":0.08,\"v\":\"4 Hit Damage\",\"r\":4},{\"id\":5,\"p\":0.04,\"v\":\"5 Hit Damage\",\"r\":5}]},{\"success\":1,\"error_message\":\"\",\"name\":\"Meteorite Event\",\"id\":5,\"type\":\"Event\",\"values\":[{\"id\":1,\"p\":0.2,\"v\":\"Get a Meteorite\",\"r\":0},{\"id\":2,\"p\":0.8,\"v\":\"Normal Slot\",\"r\":0}]},{\"success\":1,\"error_message\":\"\",\"name\":\"Missile Event\",\"id\":6,\"type\":\"Event\",\"values\":[{\"id\":1,\"p\":0.2,\"v\":\"Get a Missile\",\"r\":0},{\"id\":2,\"p\":0.8,\"v\":\"Normal Slot\",\"r\":0}]}]";
        JSONObject gjo = jc.ParseJSON(newjson);

        CheckTableCallback(gjo);

        PopupsManager.instance.LoadPartitionLoadingBar();


	}


	/// <summary>
	/// The device's claims, unlock time and referral code come back with the server's messages; the
	/// claim icons and the slot follow the claims left, as after a payment.
	/// </summary>
	public void CheckUserCallback(JSONObject data){
		Debug.Log ("User Callback Data: " + data);
		// When the reply or its success field is missing, nothing is updated and only the
		// reconnect popup shows.
		if (data == null || data ["success"] == null) {
			PopupsManager.instance.ShowPopup (PopupsManager.State.RECONNECT, "ERROR", "SERVER TIME OUT", true, "Reconnect", instance.gameObject, "Reconnect", false);
			return;
		}
		GameProperties.instance.claims = int.Parse (data ["tickets_remaining_device"].ToString ());
		GameProperties.instance.timeUntilUnlock = int.Parse (data ["time_remaining_device"].ToString ());
		GameProperties.instance.referalCode = data ["referral_code"].str;
		GameObject[] icons = SceneSlotGame.instance.claims;
		// Icon i is shown when i is below the claim count. With 2 claims and 5 icons the first two
		// show, and a count above the icon total shows all of them.
		for (int i = 0; i < icons.Length; i++) {
			icons [i].SetActive (i < GameProperties.instance.claims);
		}
		CloseSlotOrHidePopup ();
		if (data ["messages"] != null) {
			PopupsManager.instance.ShowMessage (data);
		}
	}


	public void CheckUser(){
		// Passes this GameObject and the name CheckUserCallback for the reply.
		APIRequest.instance.CheckUser (gameObject, "CheckUserCallback");
	}

	public void CheckTableCallback(JSONObject data){
        Debug.Log("RandomValueSpec Callback: " + data);
        // A null success in the first element is refused first. A top-level success that arrives
        // as the string 0 is refused as well.
        if (data.IsNull || data[0]["success"].IsNull)
        {
            PopupsManager.instance.ShowPopup(PopupsManager.State.EXIT, "CONNECTION ERROR", "UNABLE TO CONNECT TO SERVER\n" + data["error_message"], true, "Exit", gameObject, "QuitGame", false, 0);
            return;
        }

        if (data["success"] != null && data["success"].IsString && int.Parse(data["success"].ToString()) == 0)
        {
            PopupsManager.instance.ShowPopup(PopupsManager.State.EXIT, "CONNECTION ERROR", "UNABLE TO CONNECT TO SERVER\n" + data["error_message"], true, "Exit", gameObject, "QuitGame", false, 0);
            return;
        }

        // The user check is requested before the table is stored, and Init runs before SetTable on
        // ChancesTable.
        CheckUser();

		ChancesTable.instance.Init();
		ChancesTable.instance.SetTable(data);
        PopupsManager.instance.LoadPartitionLoadingBar();
    }


	public void Pay(float amount)
	{
		amountToPay = amount;
		Debug.Log ("Usuario al que le voy a pagar: " + GameProperties.instance.userEmail);
		// With no email, a login popup opens that calls LoginForPayment on the scene object, and
		// amountToPay is kept for PayAffterLogin.
		if (GameProperties.instance.userEmail == string.Empty) {
			PopupsManager.instance.ShowPopupLogin(SceneSlotGame.instance.gameObject, "LoginForPayment");
		} else {
			APIRequest.instance.PayToUser (amount, this.gameObject, "CheckPayCallback");
		}
	}

	public void PayAffterLogin()
	{
		if (amountToPay > 0) {
			Pay (amountToPay);
		}
	}

	public void CheckPayCallback(JSONObject data){
		Debug.Log ("Pay Callback Data: " + data);

		if (data == null || data ["success"] == null) {
			PopupsManager.instance.ShowPopup (PopupsManager.State.RECONNECT, "ERROR", "SERVER TIME OUT", true, "Reconnect", instance.gameObject, "Reconnect", false);
			// A timeout also tells the scene that the payment failed and drops the pending amount.
			SceneSlotGame.instance.PayFiled ();
			amountToPay = 0;
			return;
		} 

		if (data ["success"] != null) {
			// Success codes 1 and 2 both count as paid and refresh the claims and unlock time; the
			// OK button then calls PaymentFinished.
			if (int.Parse(data ["success"].ToString()) == 1 || int.Parse(data ["success"].ToString()) == 2) {
				GameProperties.instance.claims = int.Parse (data ["tickets_remaining_device"].ToString ());
				GameProperties.instance.timeUntilUnlock = int.Parse (data ["time_remaining_device"].ToString ());
				// amountToPay is read here, before the reset at the end, so the popup shows the
				// paid sum.
				PopupsManager.instance.ShowPopup (PopupsManager.State.OK, "GREAT!!", "<color=yellow>" + amountToPay + " SATOSHIS\n</color> HAVE BEEN TRANSFERED TO\n<color=orange>" + GameProperties.instance.userEmail + "</color>", true, "OK", instance.gameObject, "PaymentFinished",false);
			} else {
				PopupsManager.instance.ShowPopup (PopupsManager.State.OK, "ERROR", data["message"].str, false, string.Empty, null, string.Empty,false);
			}
		} else {
			PopupsManager.instance.ShowPopup (PopupsManager.State.RECONNECT, "ERROR", "SERVER TIME OUT", true, "Reconnect", instance.gameObject, "Reconnect", false);
		}
		// Cleared on every path so that a later PayAffterLogin does not resend the amount.
		amountToPay = 0;
	}

	public void PaymentFinished(){
		SceneSlotGame.instance.PayFinished ();
		CloseSlotOrHidePopup ();
		// Shows an interstitial only when Awake found an Advertising object.
		if (advertising != null) {
			advertising.ShowInterstitial ();
		}
	}

	/// <summary>
	/// With no claims left the slot closes and shows the unlock countdown; else the popup closes.
	/// </summary>
	void CloseSlotOrHidePopup(){
		if (GameProperties.instance.claims == 0) {
			PopupsManager.instance.ShowPopup (PopupsManager.State.EXIT, "SLOT CLOSED", string.Empty, true, "Exit", instance.gameObject, "QuitGame",true, GameProperties.instance.timeUntilUnlock);
		} else {
			PopupsManager.instance.HidePopup ();
		}
	}

	public void GetRankingStats(){
		APIRequest.instance.GetRanking (gameObject, "GetRankingCallback");
	}

	public void GetRankingCallback(JSONObject data){
        Debug.Log("Ranking Data: " + data);
        // Only a numeric success of 1 updates the ranking. Anything else hides the ranking and
        // shows error_message, with HidePopup as the OK action.
        if (data["success"] != null && data ["success"].IsNumber && data["success"].n == 1) {
            SceneSlotGame.instance.UpdateRanking(data);
        }
        else
        {
            SceneSlotGame.instance.HideRanking();
            PopupsManager.instance.ShowPopup(PopupsManager.State.OK, "Error", data["error_message"].str, true, "OK", PopupsManager.instance.gameObject, "HidePopup");
        }
	}

	public void SendMeteoriteLevel(){
		PopupsManager.instance.ShowPopup (PopupsManager.State.OK, "<color=yellow>NEW METEORITE!</color>", "YOU FOUND A METEORITE\nLEVEL 3, YOU HAVE 10 MINUTES</color> TO DESTROY IT", true, "OK", PopupsManager.instance.gameObject, "HidePopup");
		SceneSlotGame.instance.PrepareMeteorite ();
	}

	public void MeteoriteDamage(int subtype, int damage){
		// HP drops locally. At 5 HP, 2 damage leaves 3 and updates the meteorite; at 2 HP, 3
		// damage leaves -1, destroys the meteorite and pays meteoritePrize.
		GameProperties.instance.meteoriteHP -= damage;
		if (GameProperties.instance.meteoriteHP > 0) {
			SceneSlotGame.instance.UpdateMeteorite ();
		} else {
			SceneSlotGame.instance.MeteoriteDestroyed ();
			Pay (GameProperties.instance.meteoritePrize);
		}
	}

	public void MeteoriteDamageCallback(JSONObject data){
	}

	public void UpgradeVersion()
	{
		Debug.Log ("Voy a upgradear la version");
		Application.OpenURL (urlForUpdate);
	}

	public void Reconnect()
	{
		// The WAIT popup has no button; the reply goes to CheckGameVersionCallback.
		PopupsManager.instance.ShowPopup (PopupsManager.State.EXIT, "WAIT", "Connecting To server", false, string.Empty, null, string.Empty,false);
		APIRequest.instance.CheckGameVersion (gameObject, "CheckGameVersionCallback");
	}

	public void QuitGame()
	{
		Debug.Log ("Me salgo del Juego");
		Application.Quit ();
	}

    /// <summary>
    /// Returns the stored id when there is one. Otherwise it joins the system language, the device
    /// identifier and three hex numbers: whole seconds since epochStart, Time.time in millionths of
    /// a second, and a random value below 1,000,000,000. {0:X} prints 255 as FF.
    /// </summary>
    public static string GetUniqueID()
    {
        string key = "unique_id";
        string uniqueID = string.Empty;

        if (PlayerPrefs.HasKey(key))
        {
            uniqueID = PlayerPrefs.GetString(key);
        }
        else
        {
            System.Random r = new System.Random();

            DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);

            double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;

            uniqueID = Application.systemLanguage

                + "-" + SystemInfo.deviceUniqueIdentifier
                + "-" + string.Format("{0:X}", Convert.ToInt32(timestamp))
                + "-" + string.Format("{0:X}", Convert.ToInt32(Time.time * 1000000))
                + "-" + string.Format("{0:X}", r.Next(1000000000));

            Debug.Log("Generated Unique ID: " + uniqueID);

            // Save writes PlayerPrefs to disk at once, so the id stays the same on later launches.
            PlayerPrefs.SetString(key, uniqueID);
            PlayerPrefs.Save();
        }
        return uniqueID;
    }
}
