/*
 * Covers the ad side and the statistics run: interstitial rotation and reload, banner retries
 * while offline, and offerwall credits. It also checks a statistics file against the Spin table.
 * Results are read back from Host.log, the screen or files.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsAndStatisticsTests : GameTest
{
	[Fact]
	public void InterstitialsRotateFallBackAndReloadAndOneFollowsEachPayment()
	{
		Launch("player@example.com");
		Wait(3);
		Host.log.Clear();
		Advertising.instance.ShowInterstitial();
		Advertising.instance.ShowInterstitial();
		Advertising.instance.ShowInterstitial();
		// Only log lines starting with "[" are ad lines, and each is cut before " shown". The
		// expected order is one AdMob interstitial, then Supersonic rewarded videos while that
		// interstitial reloads.
		Assert.Equal(new[] { "[AdMob] interstitial", "[Supersonic] rewarded video", "[Supersonic] rewarded video" },
			Host.log.Where(line => line.StartsWith("[")).Select(line => line.Substring(0, line.IndexOf(" shown"))));
		// Once the load time has passed, the interstitial that follows a paid claim is expected to
		// come from AdMob again.
		Wait(AdView.LoadSeconds);
		Host.log.Clear();
		Spin();
		Click("Claim");
		Click("Dialog/Button");
		Assert.True(Logged("[AdMob] interstitial shown"));
	}

	[Fact]
	public void AFailedBannerIsRequestedAgainAMinuteLaterInPlaceOfTheOneBefore()
	{
		Launch();
		AdView.offline = true;
		// While offline, there is one banner request by 3.5 s, and a minute later a second request
		// replaces it with one removal. Once back online, no third request comes within 61 s, yet
		// the banner is ready.
		Wait(3.5f);
		Assert.Single(Host.log, line => line.StartsWith("[AdMob] banner at the bottom"));
		Wait(60);
		Assert.Equal(2, Host.log.Count(line => line.StartsWith("[AdMob] banner at the bottom")));
		Assert.Single(Host.log, line => line.StartsWith("[AdMob] banner removed"));
		AdView.offline = false;
		Wait(61);
		Assert.True(Advertising.instance.bannerListo);
		Assert.Equal(2, Host.log.Count(line => line.StartsWith("[AdMob] banner at the bottom")));
	}

	[Fact]
	public void TheOfferwallButtonOpensTheOfferwallAndCreditsAreKept()
	{
		Launch();
		Wait(3);
		Assert.Contains("[button] Canvas/OfferwallButton", Screen);
		Click("OfferwallButton");
		Assert.True(Logged("[Supersonic] offerwall shown"));
		SupersonicEvents.RaiseOfferwallAdCredited(new Dictionary<string, object> { { "credits", 7 } });
		Assert.Equal(7, Advertising.instance.creditosOfferwall);
	}

	[Fact]
	public void TheStatisticsRunWritesRatesThatMatchTheSpinTable()
	{
		File.Delete("SlotGame.txt");
		Launch(statistics: true);
		Wait(4.9f);
		Assert.False(File.Exists("SlotGame.txt"));
		Wait(0.2f);
		string[] lines = File.ReadAllLines("SlotGame.txt");
		Assert.Equal("Cantidad de juegos = 1000000:", lines[0]);
		foreach (JSONObject value in ChancesTable.instance.table["Spin"].Values)
		{
			string line = lines.Single(l => l.StartsWith("prize" + value["r"].n + ": "));
			// Rates are percentages, so a row with p = 0.25 must read between 24.7 and 25.3.
			float rate = float.Parse(line.Split(' ')[1], CultureInfo.InvariantCulture);
			Assert.InRange(rate, 100 * value["p"].n - 0.3f, 100 * value["p"].n + 0.3f);
		}
		Assert.Contains(lines, line => line.StartsWith("Five in a Row Wilds: "));
	}
}
