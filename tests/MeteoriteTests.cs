/*
 * Tests the meteorite: its arrival behind the login, and missiles that lower its HP until its
 * prize is paid. It also tests the meteorite hiding during a prize fight and vanishing after ten
 * minutes, as read from GameProperties and the screen.
 */
using System.Globalization;
using BE;
using UnityEngine;
using Xunit;

public class MeteoriteTests : GameTest
{
	GameProperties properties { get { return GameProperties.instance; } }

	/// <summary>Spins until the meteorite comes; the prize of that spin is still to be claimed.</summary>
	void SpinUntilTheMeteoriteComes()
	{
		// Spins at most 60 times and stops on the spin that set meteoriteState. That spin's dialog
		// is then closed, and one more second passes.
		for (int i = 0; i < 60 && !properties.meteoriteState; i++) Spin();
		Assert.Contains("Dialog/Header/Title: NEW METEORITE!", Screen);
		Click("Dialog/Button");
		Wait(1);
	}

	[Fact]
	public void AMeteoriteAsksForTheLoginThenShowsUpAndSettles()
	{
		Launch();
		Wait(3);
		for (int i = 0; i < 100; i++)
		{
			Spin();
			if (!Screen.Contains("Login/Title")) continue;
			// When a spin brings up the login, Double is pressed. The loop ends on the first round
			// where Claim is then gone, leaving the login open for the email typed below;
			// otherwise the login is cancelled.
			Click("Double");
			if (!Has("Claim")) break;
			Click("Login/ButtonCancel");
		}
		Assert.False(properties.meteoriteState);
		Run("type Input player@example.com");
		Click("Login/ButtonOK");
		Assert.Contains("Dialog/Header/Title: NEW METEORITE!", Screen);
		Assert.True(properties.meteoriteState);
		// A new meteorite starts at full HP, and its HP and prize match one Meteorite row of the
		// table (e and r). Its time is 600 s, give or take one.
		Assert.Equal(properties.maxMeteoriteHP, properties.meteoriteHP);
		Assert.Contains(ChancesTable.instance.table["Meteorite"].Values,
			row => row["e"].n == properties.maxMeteoriteHP && row["r"].n == properties.meteoritePrize);
		Assert.Equal(600f, properties.meteoriteTime, 1f);
		Assert.True(BEUtil.instance.eventMusic.isPlaying);
		Assert.Contains("MeteoriteTitle: YOU FOUND A BIG METEORITE", Screen);
		Meteorite meteorite = Object.FindObjectOfType<Meteorite>();
		Assert.Equal(MeteoriteState.FLYING, meteorite.state);
		Wait(2);
		Assert.Equal(MeteoriteState.IDLE, meteorite.state);
		Assert.Contains("[bar] Canvas/MeteoriteHPBar 1.00", Screen);
	}

	[Fact]
	public void MissilesLowerTheHPUntilTheMeteoriteIsDestroyedAndItsPrizePaid()
	{
		Launch("player@example.com", seed: 5);
		Wait(3);
		SpinUntilTheMeteoriteComes();
		int prize = properties.meteoritePrize;
		int missiles = 0;
		for (int i = 0; i < 300 && properties.meteoriteState; i++)
		{
			Spin();
			if (!Has("Missile")) continue;
			Assert.False(Has("Spin"));
			int hp = properties.meteoriteHP;
			Click("Missile");
			missiles++;
			Wait(3);
			Assert.True(properties.meteoriteHP < hp);
			if (properties.meteoriteState)
			{
				// The bar shows the HP left as a fraction to two places; for example, 30 of 40
				// reads 0.75.
				float left = (float)properties.meteoriteHP / properties.maxMeteoriteHP;
				Assert.Contains("[bar] Canvas/MeteoriteHPBar " + left.ToString("0.00", CultureInfo.InvariantCulture), Screen);
			}
		}
		Assert.True(missiles > 1);
		Assert.False(properties.meteoriteState);
		Assert.Contains("Dialog/Info: " + prize + " SATOSHIS HAVE BEEN TRANSFERED TO player@example.com", Screen);
		Assert.DoesNotContain("MeteoriteHPBar", Screen);
	}

	[Fact]
	public void AMeteoriteHidesWhileAPrizeIsFoughtAndVanishesWhenItsTenMinutesRunOut()
	{
		Launch("player@example.com", seed: 5);
		Wait(3);
		SpinUntilTheMeteoriteComes();
		Meteorite meteorite = Object.FindObjectOfType<Meteorite>();
		// The spin that brought the meteorite still has its prize to claim, so the meteorite hides
		// until that claim is settled.
		Assert.Equal(MeteoriteState.HIDE, meteorite.state);
		Assert.DoesNotContain("MeteoriteTitle", Screen);
		Click("Claim");
		Click("Dialog/Button");
		Assert.Equal(MeteoriteState.IDLE, meteorite.state);
		Assert.Contains("MeteoriteTitle: YOU FOUND A BIG METEORITE", Screen);
		Assert.Contains("[bar] Canvas/MeteoriteHPBar 1.00", Screen);
		Wait(590);
		Assert.True(properties.meteoriteState);
		Wait(15);
		Assert.False(properties.meteoriteState);
		Assert.DoesNotContain("MeteoriteHPBar", Screen);
		// The destroyed meteorite compares equal to null through the stub's == operator.
		Assert.True(meteorite == null);
	}
}
