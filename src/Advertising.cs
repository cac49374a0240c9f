/*
 * Sets up two ad networks and tracks when each can show: AdMob for a bottom banner and
 * interstitials, Supersonic for rewarded videos and an offerwall. Start adds the Supersonic
 * handlers, begins loading an AdMob interstitial, then starts Supersonic. The network callbacks
 * set readiness flags, and Update folds the two interstitial flags into isInterstitialReady for UI
 * code to poll. ShowInterstitial changes which network it tries first from call to call and falls
 * back to the other one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class Advertising : MonoBehaviour
{
    public string supersonicAppKey = "SUPERSONIC_APP_KEY";
    public string bannerUnitIdAdmobAndroid = "ADMOB_BANNER_UNIT_ID";
    public string interstitialUnitIdAdmobAndroid = "ADMOB_INTERSTITIAL_UNIT_ID";
    public bool isInterstitialReady;
    public bool offerWallListo;
    public bool bannerListo;
    bool interstitialSupersonicListo;
    bool interstitialAdmobListo;
    public int creditosOfferwall;
    BannerView bannerView;
    InterstitialAd interstitial;
    /// <summary>
    /// Assigned in Awake, so it is null until some instance wakes, and the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    public static Advertising _instance;
    public static Advertising instance
    {
        get {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Position in the three-step interstitial rotation, always 0, 1 or 2.
    /// </summary>
    int cont;
    // Use this for initialization
    protected void Start()
    {
        // Handlers are added before InitSupersonic so that init and availability callbacks raised
        // by that start already have a listener.
        AgregarEventos();
        InitAdmobInterstitial();
        InitSupersonic();
    }
    protected void Update()
    {
        // Recomputed every frame from flags set in callbacks, so a change shows up here by the
        // next Update.
        isInterstitialReady = interstitialAdmobListo || interstitialSupersonicListo;
    }
    public void ShowInterstitial()
    {
        // Trace: the first and second calls (cont 0 and 1) try AdMob first, the third (cont 2)
        // tries Supersonic first, and then the cycle repeats. If neither network is ready, nothing
        // is shown.
        switch(cont)
        {
            case 0:
                if(!ShowAdmobInterstitial())
                    ShowSupersonicVideo();
            break;
            case 1:
                if (!ShowAdmobInterstitial())
                    ShowSupersonicVideo();
                break;
            case 2:
                if (!ShowSupersonicVideo())
                    ShowAdmobInterstitial();
                break;
        }
        // Advances 0→1→2→0.
        cont = cont < 2 ? cont + 1 : 0;
    }
    protected bool ShowAdmobInterstitial()
    {
        // Asks the SDK directly rather than reading interstitialAdmobListo. A false result lets
        // ShowInterstitial try the other network. The log line is written whether or not anything
        // was shown.
        bool mostrado = interstitial.IsLoaded();
        if (mostrado)
        {
            interstitial.Show();
        }
        Debug.Log("Mostrando admob inter");
        return mostrado;
    }
    protected bool ShowSupersonicVideo()
    {
        // The Supersonic rewarded video serves as the interstitial alternative, and its
        // availability is queried from the SDK at call time.
        bool mostrado = Supersonic.Agent.isRewardedVideoAvailable();
        if (mostrado)
        {
            Supersonic.Agent.showRewardedVideo();
        }
        Debug.Log("Mostrando supersonic inter");
        return mostrado;
    }
    public void ShowOfferwall()
    {
        // Does nothing when the SDK reports no offerwall. offerWallListo is not consulted here.
        if (Supersonic.Agent.isOfferwallAvailable())
        {
            BE.BEUtil.instance.SoundPlay(0);
            Supersonic.Agent.showOfferwall();
        }
    }
    void InitSupersonic()
    {
        // The device identifier is passed as the user id to both the offerwall and the rewarded
        // video init.
        string uniqueId = SystemInfo.deviceUniqueIdentifier;

        Supersonic.Agent.start();
        Supersonic.Agent.initOfferwall(supersonicAppKey, uniqueId);
        Supersonic.Agent.initRewardedVideo(supersonicAppKey, uniqueId);
    }
    public void ShowBanner()
    {
        // Each call builds, loads and shows a new bottom SmartBanner in place of the one before.
        InitShowAdmobBanner();
    }
    //---------LO DE ADMOB--------------
    void InitShowAdmobBanner()
    {
        // The old view is destroyed before the field is overwritten, because after that nothing
        // refers to it.
        if (bannerView != null)
            bannerView.Destroy();
        bannerView = new BannerView(bannerUnitIdAdmobAndroid, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.AdLoaded += this.HandleAdLoaded;
        bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.AdOpened += this.HandleAdOpened;
        bannerView.AdClosing += this.HandleAdClosing;
        bannerView.AdClosed += this.HandleAdClosed;
        bannerView.AdLeftApplication += this.HandleAdLeftApplication;
        // Show is called right after LoadAd, without waiting for HandleAdLoaded.
        bannerView.LoadAd(createAdRequest());
        bannerView.Show();
    }
    void InitAdmobInterstitial()
    {
        // A fresh InterstitialAd is created here at Start and again after every close, the closed
        // one destroyed. This is how a shown interstitial is replaced with a new load.
        interstitial = new InterstitialAd(interstitialUnitIdAdmobAndroid);
        interstitial.AdLoaded += this.HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        interstitial.AdOpened += this.HandleInterstitialOpened;
        interstitial.AdClosing += this.HandleInterstitialClosing;
        interstitial.AdClosed += this.HandleInterstitialClosed;
        interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
        // interstitialAdmobListo stays false until HandleInterstitialLoaded runs for this load.
        interstitial.LoadAd(createAdRequest());
    }
    private AdRequest createAdRequest()
    {
        // Builds a new request on each call. Banners and interstitials get identical targeting
        // settings.
        return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice("TEST_DEVICE_ID_1")
                .AddTestDevice("TEST_DEVICE_ID_2")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }
    //--------INICIA LO DE SUPERSONIC----
    #region supersonic
    void AgregarEventos()
    {
        // Rewarded Video
        SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
        SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
        SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
        SupersonicEvents.onVideoStartEvent += VideoStartEvent;
        SupersonicEvents.onVideoEndEvent += VideoEndEvent;
        // Offerwall
        SupersonicEvents.onOfferwallInitSuccessEvent += OfferwallInitSuccessEvent;
        SupersonicEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
        SupersonicEvents.onOfferwallInitFailEvent += OfferwallInitFailEvent;
        SupersonicEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
        SupersonicEvents.onOfferwallShowFailEvent += OfferwallShowFailEvent;
        SupersonicEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
        // Runs once from Start, and a second call would add every handler again.
        SupersonicEvents.onGetOfferwallCreditsFailEvent += GetOfferwallCreditsFailEvent;
    }
    void RewardedVideoInitSuccessEvent()
    {
        
    }
    /// <summary>
    /// Mirrors canShowAd into interstitialSupersonicListo, which Update combines into
    /// isInterstitialReady.
    /// </summary>
    void VideoAvailabilityChangedEvent(bool canShowAd)
    {
        if (canShowAd)
        {
            interstitialSupersonicListo = true;
            Debug.Log("Supersonic listo para mostrar.");
        }
        else
        {
            interstitialSupersonicListo = false;
        }
    }
    void RewardedVideoInitFailEvent(SupersonicError error)
    {
    }
    void RewardedVideoAdOpenedEvent()
    {
    }
    void RewardedVideoAdRewardedEvent(SupersonicPlacement ssp)
    {
        
    }
    void RewardedVideoAdClosedEvent()
    {
    }
    void VideoStartEvent()
    {
        
    }
    void VideoEndEvent()
    {
        
    }
    void OfferwallInitSuccessEvent()
    {
        // The only place this flag is assigned, so once the offerwall has initialized it stays
        // true.
        offerWallListo = true;        
    }
    void OfferwallInitFailEvent(SupersonicError error)
    {
    }
    void OfferwallOpenedEvent()
    {
    }
    void OfferwallClosedEvent()
    {
    }
    void OfferwallShowFailEvent(SupersonicError error)
    {
    }
    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        // Overwrites creditosOfferwall with the reported amount instead of adding to it. A dict
        // without a "credits" key throws KeyNotFoundException.
        creditosOfferwall = Convert.ToInt32(dict["credits"]);
        Debug.Log("creditos de supersonic: " + creditosOfferwall);
    }
    void GetOfferwallCreditsFailEvent(SupersonicError error)
    {
    }
#endregion
    //aqui los metodos implementados por admob
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        // Set on any banner load and never cleared in this class.
        bannerListo = true;
    }
    /// <summary>
    /// The delayed retry goes through InitShowAdmobBanner, which destroys the failed view first.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        // A failed banner load is answered a minute later by building and requesting a new banner.
        Invoke("InitShowAdmobBanner", 60f);
    }
    public void HandleAdOpened(object sender, EventArgs args)
    {
    }
    void HandleAdClosing(object sender, EventArgs args)
    {

    }
    public void HandleAdClosed(object sender, EventArgs args) { 
    }
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }
    //manejo del interstitial
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        // Read only through Update, so isInterstitialReady turns true on the following frame.
        interstitialAdmobListo = true;
        Debug.Log("Abmob listo para mostrar.");
    }
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }
    void HandleInterstitialClosing(object sender, EventArgs args)
    {

    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Cleared before the reload so isInterstitialReady reads false until the replacement
        // interstitial reports loaded.
        interstitialAdmobListo = false;
        interstitial.Destroy();
        InitAdmobInterstitial();
        
    }
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }

}
