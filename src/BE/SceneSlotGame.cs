/*
 * Drives one slot-game screen: it wires button presses, spin callbacks and server replies to the
 * slot, the animation manager and the popups. A prize found by a spin can be claimed, or doubled
 * up to two times with a chance draw. A timed meteorite event adds missile shots that send damage
 * to the server. Shared game state lives on GameProperties.instance, and the spin button is
 * re-enabled through btnSpin.gameReady. It also holds sharing and login hooks, plus small
 * serializable data classes for symbols, pay lines and wins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

namespace BE{
	public class SceneSlotGame : MonoBehaviour {
		public static SceneSlotGame   _instance;
        private SlotGame              slot;
		public GameObject[] claims;
		public Transform claimExplosionPrefab;
		public Text normalAsteroidTitle;
		public Text normalAsteroidSubTitle;
		public Text meteoriteTitle;
		public Text meteoriteSubTitle;
		public GameObject warningTexts;
		public GameObject bigWinTexts;
		public Text bigWinAmountMessage;
		
		private DoubleButtonManager    btnDouble;
		private SpinButtonManager      btnSpin;
		private ClaimButtonManager     btnClaim;
		private MissileButtonManager   btnMissiles;
		private LoginButtonManager     btnLogin;
		public GameObject commonButtons;

		private AnimationManager       animationManager;
		private int                    selectCount;
		/// <summary>
		/// Caps how many doubles one prize allows; selectCount is reset to zero on each spin.
		/// </summary>
		private int                    selectCountMax = 2;
		private FrenzyMode             frenzyMode;
		private RankingManager         ranking;
		private GenerateReferralLink   scriptReferralLink;

		private AudioSource            spinningSound;

        
		public static SceneSlotGame instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Every FindObjectOfType lookup runs here, before any Start, so other scripts can reach
        /// the scene through instance from their own Start onward. The "Spinning" child must exist,
        /// or the lookup chain throws.
        /// </summary>
        void Awake()
        {
            _instance = this;
			animationManager = FindObjectOfType<AnimationManager>();
			slot = FindObjectOfType<SlotGame>();
			btnDouble = FindObjectOfType<DoubleButtonManager>();
			btnSpin = FindObjectOfType<SpinButtonManager>();
			btnClaim = FindObjectOfType<ClaimButtonManager>();
			btnMissiles = FindObjectOfType<MissileButtonManager>();
			btnLogin = FindObjectOfType<LoginButtonManager>();
			ranking = FindObjectOfType<RankingManager>();
			frenzyMode = GetComponent<FrenzyMode>();
			scriptReferralLink = FindObjectOfType<GenerateReferralLink>();
			FB.Init(InitCallback, OnHideUnity);
			spinningSound = transform.FindChild("Spinning").GetComponent<AudioSource>();
        }

        /// <summary>
        /// Runs after all Awake calls, so slot is set and UpdateUI can read the prize. Every prize,
        /// meteorite and warning element starts hidden until a spin ends.
        /// </summary>
        void Start(){
			UpdateUI();
			btnLogin.Init();
			btnDouble.gameObject.SetActive(false);
			btnClaim.gameObject.SetActive(false);
			btnMissiles.gameObject.SetActive(false);
			normalAsteroidTitle.enabled = false;
			normalAsteroidSubTitle.enabled = false;
			meteoriteTitle.enabled = false;
			meteoriteSubTitle.enabled = false;
			warningTexts.SetActive(false);
			bigWinTexts.SetActive(false);
		}	

		void Update(){
			if(Input.GetKeyDown(KeyCode.Escape)){
				PopupsManager.instance.Escape();
			}
			// Counts down with scaled time, so while OnHideUnity has set timeScale to 0 the
			// meteorite timer stops too. VanishMeteorite clears meteoriteState, so it fires only
			// once per event.
			if(GameProperties.instance.meteoriteState){
				GameProperties.instance.meteoriteTime -= Time.deltaTime;
				if(GameProperties.instance.meteoriteTime <= 0){
					VanishMeteorite();
				}
			}
		}		


		private void InitCallback ()
		{
			if (FB.IsInitialized) {
				// Signal an app activation App Event
				FB.ActivateApp();
			} else {
				Debug.Log("Failed to Initialize the Facebook SDK");
			}
		}
			
		void OnHideUnity (bool isGameShown)
		{
			if (!isGameShown) {
				// Pause the game - we will need to hide
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}

		/// <summary>
		/// Each press multiplies the prize by the drawn multiplier. For example, 100 with
		/// multiplier 2 on the first press becomes 200: the claim button reads "Claim 200" and the
		/// double button offers 400. A second win hides the double button, so selectCountMax is
		/// reached. A loss sets the prize to 0 and removes both buttons.
		/// </summary>
		public void OnButtonDouble(){
			selectCount ++;
			BEUtil.instance.SoundPlay(0);
			ChancesTable.DoubleResult result = ChancesTable.instance.CalculateDoubleChance();
            
			if(result.win){
				slot.winPrize.amount = slot.winPrize.amount * result.multiplier;
				if(selectCount == 1){
					animationManager.ShootForDoublePrizeHit();
					btnClaim.GetComponentInChildren<Text>().text = "Claim " + slot.winPrize.amount;
					btnDouble.GetComponentInChildren<Text>().text = "Double to " + slot.winPrize.amount * 2;
				}else{	
					animationManager.ShootForDoubleDestroy();
					btnDouble.gameObject.SetActive(false);
					btnClaim.GetComponentInChildren<Text>().text = "Claim " + slot.winPrize.amount;
				}
			}else{
				slot.winPrize.amount = 0;
				animationManager.ShootForDoublePrizeMiss();
				btnClaim.gameObject.SetActive(false);
				btnDouble.gameObject.SetActive(false);
				normalAsteroidTitle.enabled = false;
				normalAsteroidSubTitle.enabled = false;
				// After a lost double, the meteorite titles that were hidden while the prize
				// asteroid was shown come back if that event is still running.
				if(GameProperties.instance.meteoriteState){
					meteoriteTitle.enabled = true;
					meteoriteSubTitle.enabled = true;
				}
			}
			// After a second double, selectCount equals selectCountMax, so UpdateUI leaves the
			// subtitle text as it was.
			UpdateUI();
			btnDouble.secondDouble = true;
		}
			
		public void OnButtonSpin() {
			// Resets the double counter so the next prize can be doubled twice again.
			selectCount = 0;
            slot.Spin();
			btnSpin.gameReady = true;
			btnDouble.secondDouble = false;
			btnDouble.gameObject.SetActive(false);
			btnClaim.gameObject.SetActive(false);
			btnMissiles.gameObject.SetActive(false);
			normalAsteroidTitle.enabled = false;
			normalAsteroidSubTitle.enabled = false;
			meteoriteTitle.enabled = false;
			meteoriteSubTitle.enabled = false;
			// A prize still being fought when the player spins is dropped, with no claim.
			if(animationManager.state == AnimationManagerState.FIGHTING_ASTEROID){
				animationManager.EvadePrize();
			}
			UpdateUI();
			spinningSound.Play();
			// Looping continues until OnSpinEnd clears loop, which lets the current clip finish
			// instead of cutting it off.
			spinningSound.loop = true;
		}

		public void OnButtonClaim(){
			// Music is dimmed for the win sound and raised again by a delayed Invoke three seconds
			// later.
			BEUtil.instance.SoundPlay(4);
			BEUtil.instance.MusicVolumeSlowDown();
			BEUtil.instance.Invoke("MusicVolumeGrowUp",3.0F);
			slot.ClaimAmount();
			frenzyMode.IncreaseBar();
			// If the double button is still visible, no double was played out, so the take-prize
			// shot is used; otherwise the prize is already won outright.
			if(animationManager.state == AnimationManagerState.FIGHTING_ASTEROID){
				if(btnDouble.gameObject.activeSelf){
					animationManager.ShootForTakePrize();
				}else{
					animationManager.WinPrize();
				}
			}
			btnDouble.gameObject.SetActive(false);
			btnClaim.gameObject.SetActive(false);
			btnMissiles.gameObject.SetActive(false);
			normalAsteroidTitle.enabled = false;
			normalAsteroidSubTitle.enabled = false;
			btnSpin.gameReady = true;
			bigWinAmountMessage.text = "YOU HAVE WIN <color=cyan>" + slot.winPrize.amount.ToString("#,##0") + " POINTS</color>";
			bigWinTexts.SetActive(true);
		}
			
		/// <summary>
		/// "#,##0" adds group separators, so 1234567 shows as 1,234,567 with a comma-grouping
		/// culture.
		/// </summary>
		public void UpdateUI(){
			normalAsteroidTitle.text = "Play for <color=yellow>" + slot.winPrize.amount.ToString("#,##0") + " POINTS</color>";
			if(selectCount < selectCountMax){
				normalAsteroidSubTitle.text = "or Double to <color=yellow>" + (slot.winPrize.amount * 2).ToString("#,##0") + "</color>";
			}
			meteoriteTitle.text = "YOU FOUND A\nBIG METEORITE";
			meteoriteSubTitle.text = "DESTROY IT, AND WIN A\n<color=cyan>LOT</color> OF POINTS!";
		}
			
		public void OnReelStop(int value) {
			BEUtil.instance.SoundPlay(2);
		}

		/// <summary>
		/// Runs once all reels have stopped. A non-zero prize brings up the asteroid and its
		/// Claim/Double buttons, then one event is drawn.
		/// </summary>
		public void OnSpinEnd() {
			spinningSound.loop = false;
			UpdateUI ();
            SlotShineEffect effect = FindObjectOfType<SlotShineEffect>();
            effect.Play();
            if (slot.winPrize.amount != 0)
            {
				animationManager.InstancePrizeAsteroid();
				normalAsteroidTitle.enabled = true;
				normalAsteroidSubTitle.enabled = true;
				ShowNormalGameButtons();
            }
			// The missile draw happens only during a meteorite event. A new meteorite can be drawn
			// only when none is active.
			if(GameProperties.instance.meteoriteState){
				if(ChancesTable.instance.Draw("Missile Event")["id"].n == 1){
					ShowMissileButtons();
				}
			}else if(ChancesTable.instance.Draw("Meteorite Event")["id"].n == 1){
				// An empty userEmail means no login yet. The popup is given this object and the
				// method name LoginForMeteorite, which then sends the same request as the else
				// branch.
				if(GameProperties.instance.userEmail == string.Empty){
					PopupsManager.instance.ShowPopupLogin(gameObject, "LoginForMeteorite");
				}else{
					ConnectionManager.instance.SendMeteoriteLevel();
				}
			}
		}

		protected void ShowNormalGameButtons(){
			btnClaim.gameObject.SetActive(true);
			btnClaim.GetComponentInChildren<Text>().text = "Claim " + slot.winPrize.amount;
			btnDouble.gameObject.SetActive(true);
			btnDouble.GetComponentInChildren<Text>().text = "Double to " + slot.winPrize.amount * 2;
			btnSpin.gameReady = true;
		}

		/// <summary>
		/// Draws the meteorite's HP and prize; it hides at once while a prize asteroid is fought.
		/// </summary>
		public void PrepareMeteorite(){
			// The drawn entry's "e" field sets both current and maximum HP, and its "r" field sets
			// the prize. 600 seconds of scaled time are left before Update vanishes it.
			JSONObject meteorite = ChancesTable.instance.Draw("Meteorite");
			GameProperties.instance.meteoriteState = true;
			GameProperties.instance.meteoriteHP = (int)meteorite["e"].n;
			GameProperties.instance.maxMeteoriteHP = GameProperties.instance.meteoriteHP;
			GameProperties.instance.meteoritePrize = (int)meteorite["r"].n;
			GameProperties.instance.meteoriteTime = 600;
			animationManager.InstancePrizeMeteorite();
			// An active claim button means a prize is on screen, so the meteorite titles stay
			// hidden here and RestoreMeteorite shows them after payment.
			if(btnClaim.gameObject.activeSelf){
				animationManager.HideMeteorite();
			}else{
				meteoriteTitle.enabled = true;
				meteoriteSubTitle.enabled = true;
			}
			BEUtil.instance.PlayEventMusic();
		}

		public void RestoreMeteorite(){
			meteoriteTitle.enabled = true;
			meteoriteSubTitle.enabled = true;
			animationManager.RestoreMeteorite();
		}

		/// <summary>
		/// Swaps the shared buttons for the missile button until OnButtonMissile swaps them back.
		/// </summary>
		protected void ShowMissileButtons(){
			commonButtons.SetActive(false);
			btnMissiles.gameObject.SetActive(true);
			btnSpin.gameReady = true;
		}

		public void OnButtonMissile(){
			btnMissiles.gameObject.SetActive(false);
			commonButtons.SetActive(true);
			animationManager.ShotMissiles();
			btnSpin.gameReady = true;
		}

		/// <summary>
		/// Sends the drawn hit's "id" and "r" fields to the server, which is expected to answer
		/// through UpdateMeteorite, VanishMeteorite or MeteoriteDestroyed.
		/// </summary>
		public void OnMissileImpact(){
			JSONObject hit = ChancesTable.instance.Draw("Hit");
			ConnectionManager.instance.MeteoriteDamage((int)hit["id"].n, (int)hit["r"].n);
		}

		public void UpdateMeteorite(){
			// The 1.0F factor forces float division: 30 HP of 120 gives a bar fill of 0.25.
			// Clamp01 keeps the value inside 0 to 1.
			animationManager.SetMeteoriteHP(Mathf.Clamp01( 1.0F * GameProperties.instance.meteoriteHP / GameProperties.instance.maxMeteoriteHP ),true);
			PopupsManager.instance.HidePopup();
			btnSpin.gameReady = true;
		}

		/// <summary>
		/// The event times out with no reward: normal music is not restored here, unlike in
		/// MeteoriteDestroyed.
		/// </summary>
		public void VanishMeteorite(){
			GameProperties.instance.meteoriteState = false;
			animationManager.VanishMeteorite();
			animationManager.SetMeteoriteHP(0,true);
			PopupsManager.instance.HidePopup();
			btnSpin.gameReady = true;
		}

		public void MeteoriteDestroyed(){
			BEUtil.instance.PlayNormalMusic();
			BEUtil.instance.SoundPlay(4);
			BEUtil.instance.MusicVolumeSlowDown();
			BEUtil.instance.Invoke("MusicVolumeGrowUp",3.0F);
			GameProperties.instance.meteoriteState = false;
			animationManager.DestroyMeteorite();
			animationManager.SetMeteoriteHP(0,true);
			PopupsManager.instance.HidePopup();
			btnSpin.gameReady = true;
		}

		/// <summary>
		/// Shows the first GameProperties.instance.claims slots and hides the rest; slots that
		/// disappear explode first. With five slots and claims at 3, slots 3 and 4 explode if they
		/// were visible, and slots 0 to 2 stay on.
		/// </summary>
		public void PayFinished(){
			for(int i=0;i<claims.Length;i++){
				if(i >= GameProperties.instance.claims  && claims[i].activeSelf){
					Instantiate(claimExplosionPrefab, claims[i].transform.position, Quaternion.identity);
				}
				claims[i].SetActive(i<GameProperties.instance.claims);
			}
			btnSpin.gameReady = true;
			if(GameProperties.instance.meteoriteState){
				RestoreMeteorite();
			}
			bigWinTexts.SetActive(false);
		}

		/// <summary>
		/// Failed-payment path: same cleanup as PayFinished but the claim slots are left unchanged.
		/// </summary>
		public void PayFiled(){
			bigWinTexts.SetActive(false);
			if(GameProperties.instance.meteoriteState){
				RestoreMeteorite();
			}
			btnSpin.gameReady = true;
		}

		public void SetFreeSpins(){
			btnSpin.UpdateFreeSpins();
		}

		public void onButtonRanking(){
			ConnectionManager.instance.GetRankingStats();
			PopupsManager.instance.ShowRanking();
		}

		public void UpdateRanking(JSONObject data){
			ranking.SetRanking(data);
		}

		public void HideRanking(){
			PopupsManager.instance.HideRanking();
		}


		public void OnButtonLogin(){
			PopupsManager.instance.ShowPopupLogin(this.gameObject,"LoginSuccess");
		}

		public void CancelLogin(){
			PopupsManager.instance.HidePopup();
			btnSpin.gameReady = true;
			warningTexts.SetActive(false);
			bigWinTexts.SetActive(false);
		}

		/// <summary>
		/// Stores the user, marks the login button and enables the ranking button, which needs a
		/// logged-in user.
		/// </summary>
		public void LoginSuccess(string user){
			GameProperties.instance.userEmail = user;
			btnLogin.SetUserLoged();
			PopupsManager.instance.HidePopup();
			FindObjectOfType<RankingButtonManager>().GetComponent<Button>().interactable = true;
		}

		/// <summary>
		/// Login popup callback for a payment: it finishes login first, then repeats the payment
		/// request.
		/// </summary>
		public void LoginForPayment(string user){
			LoginSuccess(user);
			ConnectionManager.instance.PayAffterLogin();
		}

		public void LoginForMeteorite(string user){
			LoginSuccess(user);
			ConnectionManager.instance.SendMeteoriteLevel();
		}

		public void QuitGame(){
			Application.Quit();
		}

		/// <summary>
		/// Coroutine that ends a splash for reel symbol index value. Delays of 0.01 seconds or less
		/// skip the wait and apply the reset in the same frame.
		/// </summary>
		public IEnumerator SlotSplashHide(int value,float fDelay)
		{
			if(fDelay>0.01F){
				yield return new WaitForSeconds(fDelay);
			}
			slot.SplashCount[value]=0;
			slot.SplashActive++;
			slot.InSplashShow=false;
		}

		public void GoToStore(){
			Application.OpenURL("https://store.example/");
		}

		/// <summary>
		/// Android-only: reaches the Java clipboard through JNI. The clipboard is used inside
		/// runOnUiThread because Android system services such as this are expected to be called on
		/// the UI thread.
		/// </summary>
		public void CopyToClipboard(){
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
           	{
				AndroidJavaObject clipboard = activity.Call<AndroidJavaObject>("getSystemService", "clipboard");

				// Data represents what will get passed to your clipboard
				AndroidJavaClass ClipData = new AndroidJavaClass("android.content.ClipData");
				// "simple text" is only the clip label; the copied content is the current referral
				// link.
				AndroidJavaObject jo = ClipData.CallStatic<AndroidJavaObject>("newPlainText", "simple text", scriptReferralLink.referralLink); 
				clipboard.Call("setPrimaryClip", jo);
           	}));
		}

		/// <summary>
		/// The mailto address is left empty, so the mail app opens with only subject and body
		/// filled in.
		/// </summary>
		public void ShareByMail(){
			string mailTo = string.Empty;
			string subject = MyEscapeURL("Let's get some Bitcoins together");
			string referral = scriptReferralLink.referralLink;
			string body = MyEscapeURL("Download Space Bitcoins for FREE.\nDo free plays and win Bitcoins!\nIt's great fun!\n\n" + referral);
			Application.OpenURL("mailto:" + mailTo + "?subject=" + subject + "&body=" + body);
		}

		private string MyEscapeURL (string url)
		{ 
			return WWW.EscapeURL(url).Replace("+","%20"); 
		}

		public void Share(){
			scriptReferralLink.BuildLink();
			PopupsManager.instance.ShowShareDialog();
		}

		public void ShareToTwitter(){
			string encodedText;
			string tweetUrl = "http://twitter.com/intent/tweet";
			string lang = "es";
			string referral = scriptReferralLink.referralLink;
			string text = "Download Space Bitcoins for FREE.\nDo free plays and win Bitcoins!\nIt's great fun!\n" + referral;
			// Here '+' for spaces is left as is, since this goes into an ordinary web query
			// string.
			encodedText = WWW.EscapeURL(text);
			Application.OpenURL(tweetUrl + "?text=" + encodedText + "&lang=" + WWW.EscapeURL(lang));
		}

		private void AuthCallback (ILoginResult result)
		{
			if (FB.IsLoggedIn) {
				// AccessToken class will have session details
				var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
				// Print current access token's User ID
				Debug.Log(aToken.UserId);
				// Print current access token's granted permissions
				foreach (string perm in aToken.Permissions) {
					Debug.Log(perm);
				}
			} else {
				Debug.Log("User cancelled login");
			}
		}

		/// <summary>
		/// Both strings go through System.Uri, which throws if referralLink is empty or not an
		/// absolute URI, so Share must have built the link first.
		/// </summary>
		public void ShareToFacebook(){
			string link = scriptReferralLink.referralLink;
			string title = "Space Bitcoins";
			string description = "Download Space Bitcoins for FREE.\nDo free plays and win Bitcoins!\nIt's great fun!";
			string imageUrl = "http://assets.example/img/apps/sslt_icon.png";
			FB.ShareLink( new System.Uri(link), title, description, new System.Uri(imageUrl), ShareCallback);
		}

		private void ShareCallback (IShareResult result)
		{
			// A cancel and an error share one log line. A success may or may not come back with a
			// post id.
			if (result.Cancelled || !System.String.IsNullOrEmpty(result.Error)) {
				Debug.Log("ShareLink Error: " + result.Error);
			} else if (!System.String.IsNullOrEmpty(result.PostId)) {
				// Print post identifier of the shared content
				Debug.Log(result.PostId);
			} else {
				// Share succeeded without postID
				Debug.Log("ShareLink success!");
			}
		}

	}

	/// <summary>
	/// A reel symbol with a pooled prefab, a per-reel weight and a payout per match count.
	/// </summary>
	[System.Serializable]
	public class Symbol {
		
		public GameObject prfab;
		public SymbolType type;
		public bool frequencyPerReel;
		/// <summary>
		/// Both arrays have room for ten entries, which limits the lists parsed below.
		/// </summary>
		public int[] frequency = new int[10];
		public int[] reward = new int[10];
		
		/// <summary>
		/// The frequency string must hold at least ten comma-separated integers, one per reel
		/// index. Fewer throws, and extra values are ignored.
		/// </summary>
		public Symbol (string _path, SymbolType _type, string _frequency, string _reward){	
			BaseSet(_path, _type, _reward); 
				
			frequencyPerReel = true;
			string[] temp = _frequency.Split(',');
			for(int i=0; i<10; i++){
				frequency[i] = int.Parse(temp[i]);
			}
		}
		
		/// <summary>
		/// A single weight is copied to all ten reel indexes, and frequencyPerReel stays false.
		/// </summary>
		public Symbol (string _path, SymbolType _type, int _frequency, string _reward){	
			BaseSet(_path, _type, _reward); 
			
			frequencyPerReel = false;
			for(int i=0; i<10; i++){
				frequency[i] = _frequency;
			}
		}
		
		private void BaseSet(string _path, SymbolType _type, string _reward){
			type 			= _type;
			SetPrefab((GameObject) Resources.Load(_path, typeof(GameObject)));
			
			// Rewards fill from index 0 for as many values as given; more than ten throws, and
			// unlisted match counts stay 0.
			string[] temp = _reward.Split(',');
			for(int i=0; i< temp.Length; i++){
				reward[i] = int.Parse(temp[i]); 	
			}
		}
		
		/// <summary>
		/// Three symbol types count as wild.
		/// </summary>
		public bool IsWild (){
			return 	type == SymbolType.Wild 	|| 
				type == SymbolType.Wild2X || 
				type == SymbolType.Wild3X;
		}
		
		/// <summary>
		/// Twenty pooled instances are registered only when the prefab loaded; a failed
		/// Resources.Load leaves prfab null and adds nothing.
		/// </summary>
		public void SetPrefab(GameObject go) {
			prfab = go;
			if(prfab != null){
				BEObjectPool.AddPoolItem(go,20);
			}
		}
		
	}
	

	[System.Serializable]
	public class Line {
		
		public Color color;
		/// <summary>
		/// Only indexes 0 to 4 are set by the constructor, one row index per reel; the rest stay 0.
		/// </summary>
		public int[] Slots = new int[10];
		
		public Line (int s0, int s1, int s2, int s3, int s4, string strColor){	
			Slots[0] = s0;
			Slots[1] = s1;
			Slots[2] = s2;
			Slots[3] = s3;
			Slots[4] = s4;
			color = HexToColor(strColor);
		}
		
		/// <summary>
		/// Expects at least six hex digits with no leading '#', for example "FF8000" becomes
		/// (255,128,0). Alpha is always opaque.
		/// </summary>
		public Color HexToColor(string hex){
			byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r,g,b, 255);
		}
		
	}

	/// <summary>
	/// A single paying line: which line, which symbol, how many matches and the payout.
	/// </summary>
	[System.Serializable]
	public class WinItem {
		
		public int Line;
		public int SymbolIdx;
		public int Matches;
		public float WinGold;
		

		public WinItem(int _Line, int _SymbolIdx, int _Matches, float _WinGold)
		{
			Line=_Line;
			SymbolIdx = _SymbolIdx;
			Matches = _Matches;
			WinGold = _WinGold;
		}

		
	}
	
	/// <summary>
	/// A concrete subclass so a UnityEvent with an int argument can be serialized and shown in the
	/// Inspector.
	/// </summary>
	[System.Serializable]
	public class IntEvent : UnityEngine.Events.UnityEvent<int> { }
}
