/*
 * Drives the menus. Login accepts only a valid email and keeps it, and ranking shows the points
 * paid or the server's error. Share sends the referral link by each channel, and escape closes
 * what is open or toggles the exit prompt. Server messages page through.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LoginTakesOnlyAValidEmailAndKeepsIt()
	{
		Launch();
		Wait(3);
		Click("LoginButton");
		// "[button, off]" marks a button that cannot be pressed. OK stays off until the typed text
		// is a valid email.
		Assert.Contains("[button, off] Canvas/PopupsManager/Login/ButtonOK", Screen);
		Run("type Input not-an-email");
		Assert.Contains("[button, off] Canvas/PopupsManager/Login/ButtonOK", Screen);
		Run("type Input player@example.com");
		Click("Login/ButtonOK");
		Assert.DoesNotContain("Login/", Screen);
		Assert.Contains("LoginButton: player@example.com", Screen);
		Assert.Contains("[button] Canvas/RankingButton", Screen);
		Relaunch();
		Assert.Contains("LoginButton: player@example.com", Screen);
		Wait(3);
		Click("LoginButton");
		Click("Login/ButtonCancel");
		Assert.DoesNotContain("Login/", Screen);
	}

	[Fact]
	public void RankingShowsThePointsPaidOrTheServersError()
	{
		Launch("player@example.com");
		Wait(3);
		Click("RankingButton");
		// Before any claim, the server is expected not to know the user, so an error dialog opens
		// instead of the ranking.
		Assert.DoesNotContain("Ranking/", Screen);
		Assert.Contains("Dialog/Header/Title: Error", Screen);
		Assert.Contains("Dialog/Info: USER NOT FOUND", Screen);
		Click("Dialog/Button");
		int prize = Spin();
		Click("Claim");
		Click("Dialog/Button");
		Click("RankingButton");
		Assert.Contains("Ranking/Row0: 1. player@example.com " + prize.ToString("#,##0") + "\n", Screen);
		Assert.DoesNotContain("Ranking/Row1", Screen);
		Click("Ranking/Close");
		Assert.DoesNotContain("Ranking/", Screen);
	}

	[Fact]
	public void ShareSendsTheReferralLinkByEveryChannel()
	{
		Launch();
		Wait(3);
		Click("ShareButton");
		string link = Object.FindObjectOfType<GenerateReferralLink>().referralLink;
		Assert.StartsWith("http://", link);
		Assert.Matches("af_sub1=[0-9a-f]{8}&", link);
		Click("Mail");
		// The mail link escapes spaces as %20, so the plus signs from EscapeURL are turned back
		// into %20. The tweet text keeps EscapeURL's form and adds lang=es.
		Assert.True(Logged("OpenURL: mailto:?subject=Let%27s%20get%20some"));
		Assert.True(Logged(WWW.EscapeURL(link).Replace("+", "%20")));
		Click("Twitter");
		Assert.True(Logged("OpenURL: http://twitter.com/intent/tweet?text="));
		Assert.True(Logged(WWW.EscapeURL(link) + "&lang=es"));
		Assert.True(Logged("FB.ActivateApp"));
		Click("Facebook");
		Assert.True(Logged("FB.ShareLink: " + new System.Uri(link)));
		Assert.True(Logged("ShareLink success!"));
		Click("Copy");
		// Copy goes through the Android bridge stub, whose primaryClip keeps the text that was
		// set.
		Assert.Equal(link, AndroidJavaObject.primaryClip);
		Click("ShareDialog/Close");
		Assert.DoesNotContain("ShareDialog", Screen);
		Click("StoreButton");
		Assert.True(Logged("OpenURL: https://store.example/"));
	}

	[Fact]
	public void EscapeClosesWhatIsOpenOrTogglesTheExitPromptWhoseExitQuits()
	{
		Launch("player@example.com", claims: 2);
		Wait(3);
		Run("key escape");
		Assert.Contains("Exit/Info: DO YOU WANT TO EXIT?", Screen);
		Run("key escape");
		Assert.DoesNotContain("Exit/", Screen);
		Click("ShareButton");
		Run("key escape");
		Assert.DoesNotContain("ShareDialog", Screen);
		Spin();
		Click("Claim");
		Run("key escape");
		Assert.DoesNotContain("Dialog/", Screen);
		Spin();
		Click("Claim");
		Click("Dialog/Button");
		Assert.Contains("Dialog/Header/Title: SLOT CLOSED", Screen);
		Run("key escape");
		Assert.Contains("Exit/Info", Screen);
		Run("key escape");
		Assert.DoesNotContain("Exit/", Screen);
		Assert.Contains("SLOT CLOSED", Screen);
		// The third escape reopens the exit prompt, and its exit button is expected to set
		// Host.quit.
		Run("key escape");
		Click("Exit/ButtonExit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void TheServersMessagesPageThroughAndTheNextUserCheckStartsAtTheFirstPage()
	{
		List<Dictionary<string, string>> news = new List<Dictionary<string, string>> {
			new Dictionary<string, string> { { "title", "NEWS 1" }, { "message", "first" } },
			new Dictionary<string, string> { { "title", "NEWS 2" }, { "message", "second" } } };
		// One claim closes the slot, and a one-second period lets it reopen. Thread.Sleep lets
		// that second pass in real time before two more seconds of game time. During those
		// seconds, the next user check is expected to show the messages again from the first page.
		Launch("player@example.com", claims: 1, period: 1, messages: news);
		Wait(3);
		Assert.Contains("Message/Background/Header/Title: NEWS 1", Screen);
		Assert.Contains("TextContent: first", Screen);
		// The first page offers Next but not Ok, and the last page offers Ok but not Next.
		Assert.False(Has("ButtonOk"));
		Click("ButtonNext");
		Assert.Contains("Title: NEWS 2", Screen);
		Assert.False(Has("ButtonNext"));
		Click("ButtonOk");
		Assert.DoesNotContain("Message/", Screen);
		Spin();
		Click("Claim");
		Click("Dialog/Button");
		Assert.Contains("SLOT CLOSED", Screen);
		Thread.Sleep(1000);
		Wait(2);
		Assert.Contains("Title: NEWS 1", Screen);
		Assert.DoesNotContain("Dialog/", Screen);
		Assert.Contains("ClaimIcon0\n", Screen);
	}
}
