// The host's part: the game's scene as the Unity editor would hold it, every object and child path
// the scripts look up, with the inspector fields set and each button's onClick wired. Prefabs are
// inactive objects under "Prefabs". Art is a blank placeholder: sprites are empty.
using BE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class SlotScene
{
	/// <summary>
	/// Every object is made active. When a parent is given it is attached first, so the x and y are
	/// local to that parent; z is always 0.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// Deactivating a parent leaves its children inactive in the hierarchy too. So Player.Find and
	/// Player.Screen pass over a hidden panel and everything in it until the panel is shown.
	/// </summary>
	static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// With the default empty text the label stays off the screen listing until a script fills it.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The caption becomes a child named Text, which Player.Screen reads as the button's label. A
	/// null label adds no child, and a null onClick leaves the button with no listener.
	/// </summary>
	static Button Button(GameObject go, string label, UnityAction onClick)
	{
		Button button = go.AddComponent<Button>();
		if (label != null) Label("Text", go.transform, label);
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	static Button Button(string name, Transform parent, string label, UnityAction onClick)
	{
		return Button(Make(name, parent), label, onClick);
	}

	/// <summary>
	/// Generic because one caller, the prize asteroid's Broken child, needs a SpriteRenderer where
	/// the rest need a ParticleSystem.
	/// </summary>
	static T Particles<T>(string name, Transform parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The Slider sits on the same object as the HPBar, which is how the bar appears in the screen
	/// listing as [bar].
	/// </summary>
	static HPBar Bar(string name, Transform parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Slider>();
		return go.AddComponent<HPBar>();
	}

	/// <summary>
	/// Takes time, value pairs: Curve(0, 1, 0.5f, 0) gives keys (0, 1) and (0.5, 0). An odd last
	/// number is dropped by the integer division.
	/// </summary>
	static AnimationCurve Curve(params float[] timeValues)
	{
		Keyframe[] keys = new Keyframe[timeValues.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValues[2 * i], timeValues[2 * i + 1]);
		return new AnimationCurve(keys);
	}

	/// <summary>
	/// Objects are made parent before child, and a component before any button that calls it. Each
	/// onClick takes a method of an instance that must already exist.
	/// </summary>
	public static void Build(string serverURL, bool statistics)
	{
		// Templates live under this inactive root, so they stay off the screen while the
		// generator, ship and scene fields point at them.
		Transform prefabs = Hidden("Prefabs", null).transform;

		GameObject util = Make("BEUtil");
		BEUtil sound = util.AddComponent<BEUtil>();
		// Six effect sources, so SoundPlay takes indexes 0 to 5; both music tracks are further
		// AudioSources on the same object.
		sound.sounds = new AudioSource[6];
		for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = util.AddComponent<AudioSource>();
		sound.normalMusic = util.AddComponent<AudioSource>();
		sound.eventMusic = util.AddComponent<AudioSource>();

		Make("ConnectionManager").AddComponent<ConnectionManager>();
		// The action name is appended straight to this URL, so a base ending in a slash gives
		// base/user for CheckUser.
		Make("APIRequest").AddComponent<APIRequest>().serverURL = serverURL;
		Advertising advertising = Make("Advertising").AddComponent<Advertising>();
		Make("Main Camera").AddComponent<CameraBehaviour>();

		// The space battle: background asteroids, the prize asteroid, the meteorite and the ship.
		GameObject asteroid = Make("Asteroid", prefabs);
		asteroid.AddComponent<SpriteRenderer>();
		asteroid.AddComponent<CommonAsteroid>().images = new[] { new Sprite() };
		AutoMoveAndRotate drift = asteroid.AddComponent<AutoMoveAndRotate>();
		// Background asteroids drift 120 units a second to the left while turning 30 degrees a
		// second.
		drift.moveUnitsPerSecond.value = new Vector3(-120, 0);
		drift.rotateDegreesPerSecond.value = new Vector3(0, 0, 30);

		GameObject prize = Make("PrizeAsteroid", prefabs);
		prize.AddComponent<SpriteRenderer>();
		prize.AddComponent<AudioSource>();
		Animator prizeAnimator = prize.AddComponent<Animator>();
		prizeAnimator.AddEvent("ShowUp", 1f, "ShowUpFinish");
		prizeAnimator.AddEvent("Evade", 1f, "DestroyAsteroid");
		Particles<ParticleSystem>("ExplosionSmall", prize.transform);
		Particles<ParticleSystem>("ExplosionBig", prize.transform);
		Particles<ParticleSystem>("ExplosionCoins", prize.transform);
		PrizeAsteroid prizeAsteroid = prize.AddComponent<PrizeAsteroid>();
		// Broken is a SpriteRenderer child, not a particle system.
		prizeAsteroid.broken = Particles<SpriteRenderer>("Broken", prize.transform);

		GameObject meteoriteObject = Make("Meteorite", prefabs);
		meteoriteObject.AddComponent<SpriteRenderer>();
		Animator meteoriteAnimator = meteoriteObject.AddComponent<Animator>();
		meteoriteAnimator.AddEvent("ShowUp", 1.5f, "ShowUpFinish");
		meteoriteAnimator.AddEvent("Hide", 0.5f, "HideHPBar");
		Meteorite meteorite = meteoriteObject.AddComponent<Meteorite>();
		// These two explosions are plain hidden objects, while the coin explosion is a
		// ParticleSystem.
		meteorite.smallExplosion = Hidden("SmallExplosion", meteoriteObject.transform);
		meteorite.bigExplosion = Hidden("BigExplosion", meteoriteObject.transform);
		meteorite.coinExplosion = Particles<ParticleSystem>("CoinExplosion", meteoriteObject.transform);

		// The canvas is made here so the two HP bars below can be put under it.
		GameObject canvas = Make("Canvas");
		GameObject generatorObject = Make("AsteroidGenerator");
		// The generator's points are fixed children: one at (500, -200), one at (500, 200), and
		// the prize point at (300, 60).
		Make("IniPoint", generatorObject.transform, 500, -200);
		Make("EndPoint", generatorObject.transform, 500, 200);
		Make("PrizeAsteroidPoint", generatorObject.transform, 300, 60);
		AsteroidGenerator generator = generatorObject.AddComponent<AsteroidGenerator>();
		generator.randomAsteroidPrefab = asteroid.transform;
		generator.prizeAsteroidPrefab = prize.transform;
		generator.meteoritePrefab = meteoriteObject.transform;
		generator.asteroidHPBar = Bar("AsteroidHPBar", canvas.transform);
		generator.meteoriteHPBar = Bar("MeteoriteHPBar", canvas.transform);

		GameObject missile = Make("Missile", prefabs);
		missile.AddComponent<AudioSource>();
		// The missile's explosion template is kept under Prefabs too.
		missile.AddComponent<Missile>().explosionPrefab = Particles<ParticleSystem>("MissileExplosion", prefabs).transform;
		// The ship sits at y 60, level with the prize point, and MissilePoint is 60 units ahead of
		// it.
		GameObject shipObject = Make("Ship", null, -400, 60);
		shipObject.AddComponent<Animator>();
		shipObject.AddComponent<LineRenderer>();
		shipObject.AddComponent<AudioSource>();
		Make("MissilePoint", shipObject.transform, 60, 0);
		Ship ship = shipObject.AddComponent<Ship>();
		// Falls from 1 at time 0 to 0 at 0.5, then stays at 0.
		ship.colorCurve = Curve(0, 1, 0.5f, 0);
		ship.missile = missile.transform;

		Make("AnimationManager").AddComponent<AnimationManager>();

		GameObject slotObject = Make("SlotGame");
		SlotGame slot = slotObject.AddComponent<SlotGame>();
		// Four normal symbols sit at indexes 0 to 3 and the wild at index 4.
		slot.symbols = new Symbol[5];
		for (int i = 0; i < 4; i++) slot.symbols[i] = new Symbol("Symbols/Symbol" + i, SymbolType.Normal, 1, "0");
		slot.symbols[4] = new Symbol("Symbols/Wild", SymbolType.Wild, 1, "0");
		GameObject shine = Make("SlotShine", slotObject.transform);
		shine.AddComponent<SlotShineEffect>();
		// Shine0 starts at x -200 moving right at 200 a second, and Shine1 starts at x 200 moving
		// left. Both begin disabled, so neither moves until enabled.
		for (int i = 0; i < 2; i++)
		{
			AutoMoveAndRotate move = Make("Shine" + i, shine.transform, -200 + 400 * i).AddComponent<AutoMoveAndRotate>();
			move.moveUnitsPerSecond.value = new Vector3(200 - 400 * i, 0);
			move.enabled = false;
		}

		// The game's own object; the buttons below call it.
		GameObject sceneObject = Make("SceneSlotGame");
		sceneObject.AddComponent<AudioSource>();
		Make("Spinning", sceneObject.transform).AddComponent<AudioSource>();
		SceneSlotGame scene = sceneObject.AddComponent<SceneSlotGame>();
		FrenzyMode frenzy = sceneObject.AddComponent<FrenzyMode>();
		sceneObject.AddComponent<GenerateReferralLink>();
		// The slot's reel-stop and spin-end callbacks go to the scene made just above.
		slot.ReelStopCallback.AddListener(scene.OnReelStop);
		slot.SpinEndCallback.AddListener(scene.OnSpinEnd);

		Transform ui = canvas.transform;
		GameObject common = Make("CommonButtons", ui);
		scene.commonButtons = common;
		GameObject spinObject = Make("Spin", common.transform);
		SpinButtonManager spin = spinObject.AddComponent<SpinButtonManager>();
		// The SPIN button calls the SpinButtonManager on its own object. Its free-spin lights are
		// its children, so their paths run through Spin.
		Button(spinObject, "SPIN", spin.Spin);
		spinObject.AddComponent<Image>();
		spinObject.AddComponent<SpinAddAnimation>();
		for (int i = 0; i < 3; i++)
		{
			GameObject light = Make("FreeSpin" + i, spinObject.transform);
			light.AddComponent<Image>();
			Make("FreeGlow", light.transform).AddComponent<Image>();
			// Each light's curve runs from 1 at time 0 to 0 at time 1.
			light.AddComponent<FreeSpinLight>().animationCurve = Curve(0, 1, 1, 0);
		}
		GameObject claimObject = Make("Claim", common.transform);
		// The manager component is added before the button is made so that its method can be the
		// listener.
		Button(claimObject, "Claim", claimObject.AddComponent<ClaimButtonManager>().Claim);
		GameObject doubleObject = Make("Double", common.transform);
		Button(doubleObject, "Double", doubleObject.AddComponent<DoubleButtonManager>().Double);
		GameObject missileObject = Make("Missile", ui);
		Button(missileObject, "FIRE MISSILE", missileObject.AddComponent<MissileButtonManager>().Missile);

		GameObject loginObject = Make("LoginButton", ui);
		Label("EmptyLogin", loginObject.transform, "LOGIN");
		Label("SubEmptyLogin", loginObject.transform, "Enter your email to get paid");
		Label("UsernameText", loginObject.transform);
		Label("SubUsernameText", loginObject.transform, "Your prizes go to");
		// LoginButton gets no Text child; its four own labels make up the caption. Player.Screen
		// joins only the non-empty ones, so UsernameText shows only once it is set.
		Button(loginObject, null, loginObject.AddComponent<LoginButtonManager>().Login);
		GameObject rankingObject = Make("RankingButton", ui);
		Button(rankingObject, "RANKING", rankingObject.AddComponent<RankingButtonManager>().Ranking);
		Button("ShareButton", ui, "SHARE", scene.Share);
		Button("StoreButton", ui, "RATE US", scene.GoToStore);
		GameObject offerwallObject = Make("OfferwallButton", ui);
		// The button calls advertising.ShowOfferwall directly; the botonScript only gets offerWall
		// and ad set.
		botonScript offerwall = offerwallObject.AddComponent<botonScript>();
		offerwall.offerWall = true;
		offerwall.ad = advertising;
		Button(offerwallObject, "FREE POINTS", advertising.ShowOfferwall);

		// Titles and subtitles start empty, so they stay off the listing until the scene writes
		// them.
		scene.normalAsteroidTitle = Label("AsteroidTitle", ui);
		scene.normalAsteroidSubTitle = Label("AsteroidSubTitle", ui);
		scene.meteoriteTitle = Label("MeteoriteTitle", ui);
		scene.meteoriteSubTitle = Label("MeteoriteSubTitle", ui);
		scene.warningTexts = Make("WarningTexts", ui);
		Label("Warning", scene.warningTexts.transform, "WARNING").gameObject.AddComponent<WarningTextEffect>();
		scene.bigWinTexts = Make("BigWinTexts", ui);
		Label("BigWin", scene.bigWinTexts.transform, "BIG WIN!");
		scene.bigWinAmountMessage = Label("BigWinAmount", scene.bigWinTexts.transform);
		GameObject claimsObject = Make("Claims", ui);
		// Five claim icons, 40 units apart, from x 0 to x 160.
		scene.claims = new GameObject[5];
		for (int i = 0; i < scene.claims.Length; i++)
		{
			scene.claims[i] = Make("ClaimIcon" + i, claimsObject.transform, 40 * i);
			scene.claims[i].AddComponent<Image>();
			scene.claims[i].AddComponent<ClaimSimbolEffect>().scale = Curve(0, 1);
		}
		// The claim explosion template is kept under Prefabs.
		scene.claimExplosionPrefab = Particles<ParticleSystem>("ClaimExplosion", prefabs).transform;

		Make("ExpBar", ui);
		// GameObject.Find fetches the ExpBar made on the line above. This filler is 300 by 20; the
		// splash screen's filler is 400 by 20.
		GameObject filler = Make("BarFiller", GameObject.Find("ExpBar").transform);
		filler.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 20);
		filler.AddComponent<LoadingBar>();
		// The frenzy and normal object lists hold one label each.
		frenzy.frenzyObjects = new[] { Label("FrenzyText", ui, "FRENZY MODE: CLAIMS PAY x5").gameObject };
		frenzy.normalObjects = new[] { Label("NormalText", ui, "FILL THE BAR FOR FRENZY MODE").gameObject };

		GameObject radio = Make("Radio", ui);
		Label("Text_0", radio.transform);
		Label("Text_1", radio.transform);
		radio.AddComponent<RadioNumbers>();
		Particles<ParticleSystem>("Sparks", radio.transform).gameObject.AddComponent<RadioSparks>();
		// The planet's scale goes from 1, to 1.05 at one second, and back to 1 at two seconds.
		Make("Planet", ui).AddComponent<ScaleCurve>().curve = Curve(0, 1, 1, 1.05f, 2, 1);

		// The popups, every panel hidden but the splash screen.
		GameObject popupsObject = Make("PopupsManager", ui);
		Transform popups = popupsObject.transform;
		// The dialog has a header title, an info text and one button whose caption starts empty
		// and which has no listener.
		GameObject dialog = Hidden("Dialog", popups);
		Label("Title", Make("Header", dialog.transform).transform);
		Label("Info", dialog.transform);
		Button("Button", dialog.transform, "", null);

		GameObject login = Hidden("Login", popups);
		Label("Title", login.transform, "ENTER YOUR EMAIL");
		GameObject ok = Make("ButtonOK", login.transform);
		// LoginButtonOK reads the Input field made here; the OK button itself gets no listener.
		// Player's 'type Input <text>' can reach this field only once the Login panel is shown.
		ok.AddComponent<LoginButtonOK>().input = Make("Input", login.transform).AddComponent<InputField>();
		Button(ok, "OK", null);
		GameObject cancel = Make("ButtonCancel", login.transform);
		Button(cancel, "Cancel", cancel.AddComponent<LoginButtonCancel>().CancelLogin);

		GameObject ranking = Hidden("Ranking", popups);
		Label("Title", ranking.transform, "RANKING");
		// The ranking rows are ten labels under the hidden Ranking panel, held by a RankingManager
		// on the PopupsManager object.
		RankingManager rankingManager = popupsObject.AddComponent<RankingManager>();
		rankingManager.rows = new Text[10];
		for (int i = 0; i < rankingManager.rows.Length; i++) rankingManager.rows[i] = Label("Row" + i, ranking.transform);
		Button("Close", ranking.transform, "Close", scene.HideRanking);

		GameObject share = Hidden("ShareDialog", popups);
		GameObject mail = Make("Mail", share.transform);
		Button(mail, "Mail", mail.AddComponent<MailButton>().Mail);
		Button("Twitter", share.transform, "Twitter", scene.ShareToTwitter);
		GameObject facebook = Make("Facebook", share.transform);
		Button(facebook, "Facebook", facebook.AddComponent<FacebookButton>().Facebook);
		Button("Copy", share.transform, "Copy link", scene.CopyToClipboard);

		GameObject exit = Hidden("Exit", popups);
		Label("Info", exit.transform, "DO YOU WANT TO EXIT?");
		// The PopupsManager must exist before the buttons below that call it. That is also why the
		// share dialog's Close is wired here rather than with the rest of that dialog.
		PopupsManager popupsManager = popupsObject.AddComponent<PopupsManager>();
		Button("ButtonExit", exit.transform, "Exit", popupsManager.QuitGame);
		Button("ButtonCancel", exit.transform, "Cancel", popupsManager.HideExit);
		Button("Close", share.transform, "Close", popupsManager.HideSharedDialog);

		// The Message panel is hidden and holds a Background, and every message part sits under
		// that, for example Message/Background/ButtonOk.
		Transform message = Make("Background", Hidden("Message", popups).transform).transform;
		Label("Title", Make("Header", message).transform);
		Label("TextContent", Make("ScrollArea", Make("ScrollTextComponent", message).transform).transform);
		GameObject messageOk = Make("ButtonOk", message);
		Button(messageOk, "OK", messageOk.AddComponent<MessageButtonOk>().onClick);
		GameObject messageNext = Make("ButtonNext", message);
		Button(messageNext, "Next", messageNext.AddComponent<MessageButtonNext>().onClick);

		// The only popup not made hidden, so it is on screen at launch.
		GameObject splash = Make("SplashScreen", popups);
		Label("Title", splash.transform, "LOADING...");
		GameObject splashFiller = Make("BarFiller", Make("LoadingBar", splash.transform).transform);
		splashFiller.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 20);
		splashFiller.AddComponent<LoadingBar>();

		// The statistics object exists only when Launch asks for it.
		if (statistics) Make("Estadisticas").AddComponent<Estadisticas>();
	}
}
