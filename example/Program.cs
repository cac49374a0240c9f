// The host program: starts the game-server stand-in on 127.0.0.1, launches the game and reads the
// player's commands from standard input. Options: --port N (8765), --claims N (claims a device
// has per period, 5), --period SECONDS (600), --prefs FILE (PlayerPrefs.txt), --seed N,
// --messages FILE (a JSON array of {"title","message"} the server sends with each user check),
// --no-server, --stats (puts Estadisticas into the scene).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Dictionary<string, string> options = new Dictionary<string, string>();
		for (int i = 0; i < args.Length; i++)
		{
			options[args[i].TrimStart('-')] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "yes";
		}
		string Option(string name, string fallback) { return options.TryGetValue(name, out string value) ? value : fallback; }

		string port = Option("port", "8765");
		GameServer server = null;
		if (!options.ContainsKey("no-server"))
		{
			server = new GameServer(int.Parse(port), int.Parse(Option("claims", "5")), double.Parse(Option("period", "600"), CultureInfo.InvariantCulture));
			if (options.ContainsKey("messages")) server.messages = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(options["messages"]));
			server.Start();
		}
		if (options.ContainsKey("seed")) UnityEngine.Random.InitState(int.Parse(options["seed"]));
		Player.Launch(Option("prefs", "PlayerPrefs.txt"), "http://127.0.0.1:" + port + "/", options.ContainsKey("stats"));
		Console.WriteLine(Player.Commands);
		Console.Write(Player.Screen());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Player.Run(line));
		}
		if (server != null) server.Dispose();
	}
}
