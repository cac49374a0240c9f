/*
 * Checks the spin: the reels stopping in order, the prize asteroid and its labels, and that
 * CheckWin reads back every result ApplyResult lays out. It also checks the double-or-lose rounds
 * on the asteroid.
 */
using System.Collections.Generic;
using BE;
using UnityEngine;
using Xunit;

public class SpinTests : GameTest
{
	[Fact]
	public void TheReelsStopOneByOneThenThePrizeAsteroidComes()
	{
		Launch("player@example.com");
		Wait(3);
		SlotGame slot = Object.FindObjectOfType<SlotGame>();
		List<int> stops = new List<int>();
		slot.ReelStopCallback.AddListener(stops.Add);
		Click("Spin");
		Wait(1);
		// ReelStopCallback records each reel's index as it stops. Two reels are stopped after 1 s
		// and all five after 2.5 s.
		Assert.Equal(new[] { 0, 1 }, stops);
		Wait(1.5f);
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, stops);
		int prize = slot.winPrize.amount;
		Assert.Contains("AsteroidTitle: Play for " + prize.ToString("#,##0") + " POINTS", Screen);
		Assert.Contains("AsteroidSubTitle: or Double to " + (prize * 2).ToString("#,##0"), Screen);
		Assert.Contains("CommonButtons/Claim: Claim " + prize + "\n", Screen);
		Assert.Contains("CommonButtons/Double: Double to " + prize * 2 + "\n", Screen);
		PrizeAsteroid asteroid = Object.FindObjectOfType<PrizeAsteroid>();
		Assert.Equal(PrizeAsteroidState.FLYING, asteroid.state);
		Wait(1);
		Assert.Equal(PrizeAsteroidState.IDLE, asteroid.state);
		Assert.Contains("[bar] Canvas/AsteroidHPBar 1.00", Screen);
	}

	[Fact]
	public void CheckWinReadsBackEveryPrizeThatApplyResultLays()
	{
		Launch();
		SlotGame slot = Object.FindObjectOfType<SlotGame>();
		HashSet<float> prizes = new HashSet<float>();
		for (int seed = 0; seed < 2000; seed++)
		{
			// Setting the same seed before Draw and before ApplyResult makes both draw the same
			// row. winPrize is set to -1 so that CheckWin must write it, and 2000 seeds are
			// expected to hit 8 distinct row ids.
			Random.InitState(seed);
			JSONObject drawn = ChancesTable.instance.Draw("Spin");
			Random.InitState(seed);
			slot.ApplyResult();
			slot.winPrize.amount = -1;
			slot.CheckWin();
			Assert.Equal((int)drawn["r"].n, slot.winPrize.amount);
			prizes.Add(drawn["id"].n);
		}
		Assert.Equal(8, prizes.Count);
	}

	[Fact]
	public void DoubleWinsHalveThenDestroyTheAsteroidAndALossForfeitsThePrize()
	{
		Launch();
		Wait(3);
		bool firstWin = false, secondWin = false, loss = false;
		for (int i = 0; i < 40 && !(firstWin && secondWin && loss); i++)
		{
			int prize = Spin();
			Wait(1);
			Click("Double");
			if (!Has("Claim"))
			{
				loss = true;
				Assert.False(Has("Double"));
				Assert.DoesNotContain("AsteroidTitle", Screen);
				continue;
			}
			firstWin = true;
			Assert.Contains("Claim: Claim " + prize * 2 + "\n", Screen);
			Assert.Contains("Double: Double to " + prize * 4 + "\n", Screen);
			// A first win doubles the prize and halves the asteroid's HP bar.
			Assert.Contains("[bar] Canvas/AsteroidHPBar 0.50", Screen);
			Wait(2);
			// The log is cleared so that the ad check covers only the second Double.
			Host.log.Clear();
			Click("Double");
			Assert.True(Logged("interstitial shown") || Logged("rewarded video shown"));
			if (Has("Claim"))
			{
				secondWin = true;
				Assert.Contains("Claim: Claim " + prize * 4 + "\n", Screen);
				Assert.False(Has("Double"));
				// A second win leaves Claim at four times the prize, removes Double and destroys
				// the asteroid.
				Assert.Equal(PrizeAsteroidState.DESTROYED, Object.FindObjectOfType<PrizeAsteroid>().state);
			}
		}
		Assert.True(firstWin && secondWin && loss);
	}
}
