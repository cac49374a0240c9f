// Stand-ins for the ad services, not rebuilt: GoogleMobileAds.Api (AdMob banner and interstitial)
// and Supersonic (rewarded video and offerwall). Every load succeeds unless a test takes the device
// offline: an AdMob ad is loaded, or fails, one second of game time after LoadAd, unless it was
// destroyed first; Supersonic is available as soon as it is initialised. Show prints what is shown
// and raises opened, then closed; destroying a banner prints its removal. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }
	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// Every builder method ignores its argument and Build returns an empty request; the
			/// real builder keeps these values in the request it builds.
			/// </summary>
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdView
	{
		public const float LoadSeconds = 1f;
		/// <summary>For a test: the device has no network, so every load fails.</summary>
		public static bool offline;
		protected readonly string adUnitId;
		protected bool loaded, destroyed;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		protected AdView(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			Host.Schedule(LoadSeconds, null, () =>
			{
				if (destroyed) return;
				if (offline)
				{
					if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
					return;
				}
				loaded = true;
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		public virtual void Destroy() { destroyed = true; }

		protected void Shown(string what)
		{
			Debug.Log("[AdMob] " + what + " shown: " + adUnitId);
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdView
	{
		/// <summary>
		/// adSize and position are ignored and Show only logs, while the real BannerView sizes and
		/// places the banner by them.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
		public void Show() { Debug.Log("[AdMob] banner at the bottom: " + adUnitId); }

		public override void Destroy()
		{
			base.Destroy();
			Debug.Log("[AdMob] banner removed: " + adUnitId);
		}
	}

	public class InterstitialAd : AdView
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			// Opened and closed are raised together at once, whereas the real interstitial raises
			// closed only when the user dismisses the ad.
			if (!loaded) return;
			loaded = false;
			Shown("interstitial");
		}
	}
}

public class SupersonicError { }

public class SupersonicPlacement { }

public static class SupersonicEvents
{
	public static event Action onRewardedVideoInitSuccessEvent, onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onVideoStartEvent, onVideoEndEvent;
	public static event Action onOfferwallInitSuccessEvent, onOfferwallOpenedEvent, onOfferwallClosedEvent;
	public static event Action<SupersonicError> onRewardedVideoInitFailEvent, onOfferwallInitFailEvent, onOfferwallShowFailEvent, onGetOfferwallCreditsFailEvent;
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<bool> onVideoAvailabilityChangedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;

	/// <summary>For a test: the offerwall reports credits earned.</summary>
	public static void RaiseOfferwallAdCredited(Dictionary<string, object> credits)
	{
		if (onOfferwallAdCreditedEvent != null) onOfferwallAdCreditedEvent(credits);
	}

	internal static void RewardedVideoReady()
	{
		if (onRewardedVideoInitSuccessEvent != null) onRewardedVideoInitSuccessEvent();
		if (onVideoAvailabilityChangedEvent != null) onVideoAvailabilityChangedEvent(true);
	}

	internal static void OfferwallReady()
	{
		if (onOfferwallInitSuccessEvent != null) onOfferwallInitSuccessEvent();
	}

	internal static void RewardedVideoShown()
	{
		if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent();
		if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent();
	}

	internal static void OfferwallShown()
	{
		if (onOfferwallOpenedEvent != null) onOfferwallOpenedEvent();
		if (onOfferwallClosedEvent != null) onOfferwallClosedEvent();
	}
}

public class Supersonic
{
	public static readonly Supersonic Agent = new Supersonic();
	bool video, offerwall;

	public void start() { }

	public void initRewardedVideo(string appKey, string userId)
	{
		video = true;
		SupersonicEvents.RewardedVideoReady();
	}

	public void initOfferwall(string appKey, string userId)
	{
		offerwall = true;
		SupersonicEvents.OfferwallReady();
	}

	public bool isRewardedVideoAvailable() { return video; }
	public bool isOfferwallAvailable() { return offerwall; }

	public void showRewardedVideo()
	{
		Debug.Log("[Supersonic] rewarded video shown");
		SupersonicEvents.RewardedVideoShown();
	}

	public void showOfferwall()
	{
		Debug.Log("[Supersonic] offerwall shown");
		SupersonicEvents.OfferwallShown();
	}
}
