/*
 * Base class for the game tests. Launch starts a game server on a free local port, writes the
 * prefs file and seeds the random source before the player starts. The helpers click, wait and
 * read the screen. Dispose tears everything down and fails on any logged exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the example's game against its own game-server stand-in and plays it with the
/// example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	protected GameServer server;
	protected string url;
	protected int port;

	protected void Launch(string email = null, int seed = 1, int claims = 5, bool serverUp = true, bool statistics = false, string savedPrefs = "", double period = 600, List<Dictionary<string, string>> messages = null)
	{
		// Binding port 0 lets the system pick a free port, which is released at once and handed to
		// the server and the game URL.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		url = "http://127.0.0.1:" + port + "/";
		if (serverUp)
		{
			server = new GameServer(port, claims, period);
			if (messages != null) server.messages = messages;
			server.Start();
		}
		// The prefs file holds a user_email line only when an email is given, followed by
		// savedPrefs. Relaunch reuses this file, so values saved during the run carry over.
		File.WriteAllText(prefs, (email == null ? "" : "user_email=" + email + "\n") + savedPrefs);
		UnityEngine.Random.InitState(seed);
		Player.Launch(prefs, url, statistics);
	}

	protected void Relaunch()
	{
		Player.Launch(prefs, url, false);
	}

	protected string Screen { get { return Player.Screen(); } }

	protected string Run(string command) { return Player.Run(command); }

	protected void Click(string button)
	{
		Assert.StartsWith("screen:", Player.Run("click " + button));
	}

	protected bool Has(string button) { return Player.Find<UnityEngine.UI.Button>(button) != null; }

	protected void Wait(float seconds) { Host.Wait(seconds); }

	/// <summary>Spins and waits for the reels to stop; the prize it shows is returned.</summary>
	protected int Spin()
	{
		Click("Spin");
		// 2.5 s is enough for all five reels to stop, as SpinTests checks.
		Wait(2.5f);
		return UnityEngine.Object.FindObjectOfType<BE.SlotGame>().winPrize.amount;
	}

	protected bool Logged(string text) { return Host.log.Exists(line => line.Contains(text)); }

	public void Dispose()
	{
		if (server != null) server.Dispose();
		GoogleMobileAds.Api.AdView.offline = false;
		File.Delete(prefs);
		Assert.DoesNotContain(Host.log, line => line.Contains("Exception: "));
	}
}
