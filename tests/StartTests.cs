/*
 * Checks the game's start screen: one test launches with three claims and follows the splash,
 * loading bar, music, ad banner and buttons over time; the other launches with a saved email and
 * checks the login and ranking buttons.
 */
using BE;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingFillsTheBarHidesTheSplashAndShowsNoLoginAndTheDevicesClaims()
	{
		Launch(claims: 3);
		Assert.Equal(1f, Player.Find<LoadingBar>("SplashScreen/LoadingBar/BarFiller").targetPosition);
		Assert.True(Logged("RandomValueSpec Callback: [{\"success\":1"));
		// The splash must still show after 1.9 seconds and be gone 0.2 seconds later, which bounds
		// when it hides.
		Wait(1.9f);
		Assert.Contains("SplashScreen", Screen);
		Wait(0.2f);
		Assert.DoesNotContain("SplashScreen", Screen);
		Assert.True(Logged("[AdMob] banner at the bottom"));
		Assert.True(BEUtil.instance.normalMusic.isPlaying);
		Assert.False(BEUtil.instance.eventMusic.isPlaying);
		Assert.Contains("[button] Canvas/LoginButton: LOGIN / Enter your email to get paid", Screen);
		Assert.Contains("[button, off] Canvas/RankingButton", Screen);
		Assert.Contains("[button] Canvas/CommonButtons/Spin", Screen);
		Assert.Contains("ClaimIcon2\n", Screen);
	}

	[Fact]
	public void ASavedEmailShowsOnTheLoginButton()
	{
		Launch("player@example.com");
		Assert.Contains("[button] Canvas/LoginButton: player@example.com / Your prizes go to", Screen);
		Assert.Contains("[button] Canvas/RankingButton", Screen);
	}
}
