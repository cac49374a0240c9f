/*
 * Plays the claim path end to end. It covers login on a claim without an email, payment and the
 * claims left, and the closed slot after the last claim. It also covers a server timeout healed by
 * Reconnect and a frenzy bar kept across runs.
 */
using UnityEngine;
using Xunit;

public class ClaimTests : GameTest
{
	[Fact]
	public void AClaimWithoutEmailLogsInThenPaysAndCountsTheClaimsLeft()
	{
		Launch();
		Wait(3);
		int prize = Spin();
		Click("Claim");
		// The win banner uses thousands separators (12345 reads 12,345), while the transfer line
		// shows the bare number.
		Assert.Contains("BigWinAmount: YOU HAVE WIN " + prize.ToString("#,##0") + " POINTS", Screen);
		Run("type Input player@example.com");
		Click("Login/ButtonOK");
		Assert.Contains("Dialog/Info: " + prize + " SATOSHIS HAVE BEEN TRANSFERED TO player@example.com", Screen);
		Assert.Contains("BigWinAmount", Screen);
		Click("Dialog/Button");
		Assert.DoesNotContain("BigWinAmount", Screen);
		Assert.DoesNotContain("Dialog", Screen);
		// With five claims on the server, one claim leaves icons ClaimIcon0 to ClaimIcon3. The
		// newline makes the match end at the icon's own name.
		Assert.Contains("ClaimIcon3\n", Screen);
		Assert.DoesNotContain("ClaimIcon4", Screen);
	}

	[Fact]
	public void TheLastClaimClosesTheSlotUntilTheCountdownAndAFurtherClaimIsRefused()
	{
		Launch("player@example.com", claims: 2);
		Wait(3);
		Spin();
		Click("Claim");
		Click("Dialog/Button");
		Assert.Contains("ClaimIcon0\n", Screen);
		Spin();
		Click("Claim");
		Click("Dialog/Button");
		Assert.Contains("Dialog/Header/Title: SLOT CLOSED", Screen);
		Assert.Contains("Dialog/Info: COME BACK LATER AND WIN MORE PRIZES 10:00", Screen);
		Assert.DoesNotContain("ClaimIcon", Screen);
		// After 601 s of game time, the slot is expected to stay closed with the countdown only
		// just below 10:00. The version check is expected to have run twice by then.
		Wait(601);
		Assert.Contains("Dialog/Header/Title: SLOT CLOSED", Screen);
		Assert.Contains("Dialog/Info: COME BACK LATER AND WIN MORE PRIZES 09:5", Screen);
		Assert.Equal(2, Host.log.FindAll(line => line.StartsWith("Version Checked")).Count);
		Spin();
		Click("Claim");
		Assert.Contains("Dialog/Header/Title: ERROR", Screen);
		Assert.Contains("Dialog/Info: NO CLAIMS LEFT ON THIS DEVICE COME BACK LATER", Screen);
	}

	[Fact]
	public void WithoutTheServerAClaimTimesOutUntilReconnectFindsItBack()
	{
		Launch("player@example.com", serverUp: false);
		Wait(3);
		Spin();
		Click("Claim");
		Assert.Contains("Dialog/Info: SERVER TIME OUT", Screen);
		Assert.Contains("Dialog/Button: Reconnect", Screen);
		Assert.DoesNotContain("BigWinAmount", Screen);
		Click("Dialog/Button");
		Wait(0.1f);
		Assert.Contains("Dialog/Info: SERVER TIME OUT", Screen);
		// The server comes up only now, on the same port, so this Reconnect succeeds. No claim
		// went through before, so both claims remain and ClaimIcon1 shows.
		server = new GameServer(port, 2, 600);
		server.Start();
		Click("Dialog/Button");
		Wait(0.1f);
		Assert.DoesNotContain("Dialog/", Screen);
		Assert.Contains("ClaimIcon1\n", Screen);
	}

	[Fact]
	public void AFullFrenzyBarLastsBetweenRunsAndItsClaimPaysFiveTimes()
	{
		Launch("player@example.com", savedPrefs: "frenzy_bar=0.98\n");
		Wait(3);
		Assert.Contains("NormalText", Screen);
		Spin();
		Click("Claim");
		Click("Dialog/Button");
		Assert.Contains("FrenzyText: FRENZY MODE", Screen);
		Relaunch();
		Wait(3);
		Assert.Contains("FrenzyText", Screen);
		int prize = Spin();
		Click("Claim");
		Assert.Contains(prize * 5 + " SATOSHIS", Screen);
		Assert.Contains("NormalText", Screen);
		Assert.Equal(0f, Player.Find<LoadingBar>("ExpBar/BarFiller").targetPosition);
	}
}
