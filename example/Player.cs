// The player's side of the host: launches the game as the phone would, takes one command a line
// and tells what the screen shows (the active texts, buttons, bars and images).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Run answers with this list, plus a newline, when the first word is unknown or when a command
	/// that needs an argument comes alone.
	/// </summary>
	public const string Commands = "commands: click <button>, type <input field> <text>, key escape, wait <seconds>, show";

	/// <summary>A fresh launch: the saved values come from the PlayerPrefs file at prefsPath.</summary>
	public static void Launch(string prefsPath, string serverURL, bool statistics)
	{
		// Order matters here: the host is emptied first, the prefs path is set and GameProperties'
		// cached instance is cleared before the scene is built, and Host.Load comes only after
		// Build has made every object.
		Host.Reset();
		PlayerPrefs.path = prefsPath;
		GameProperties._instance = null;
		SlotScene.Build(serverURL, statistics);
		Host.Load();
	}

	public static string Path(GameObject go)
	{
		// Joins the names from the root down, for example Canvas/CommonButtons/Spin.
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}

	/// <summary>The first active object whose path is, or ends with, the given name.</summary>
	public static T Find<T>(string name)
	{
		// A suffix must follow a slash, so Spin matches Canvas/CommonButtons/Spin but not
		// FreeSpin0. Where several match, such as the two Close buttons, the first active one in
		// Host.Objects order that has a T wins. When none matches the result is null.
		return Host.Objects.Where(go => go.activeInHierarchy && (Path(go) == name || Path(go).EndsWith("/" + name)))
			.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static string Run(string line)
	{
		// The split keeps at most three parts, so the text given to type keeps its spaces: 'type
		// Input a b' gives type, Input and 'a b'.
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		// A lone word gets a trailing '!', so only show works alone, while a bare click, type, key
		// or wait falls to default. Every other case can therefore read words[1].
		switch (words[0] + (words.Length > 1 ? "" : "!"))
		{
			case "click":
				Button button = Find<Button>(words[1]);
				if (button == null) return "no button " + words[1] + " on the screen\n";
				if (!Host.Click(button)) return words[1] + " is not interactable\n";
				break;
			case "type":
				InputField field = Find<InputField>(words[1]);
				if (field == null) return "no input field " + words[1] + " on the screen\n";
				field.text = words.Length > 2 ? words[2] : string.Empty;
				Host.Step();
				break;
			case "key":
				if (words[1] != "escape") return "only the escape key is known\n";
				Host.PressKey(KeyCode.Escape);
				break;
			case "wait":
				// Uses a dot for decimals, for example wait 0.5; text that is not a number throws.
				Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show!":
				break;
			default:
				return Commands + "\n";
		}
		// Every command that gets this far ends by printing the screen.
		return Screen();
	}

	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("screen:\n");
		List<string> images = new List<string>();
		// Walks the active objects in Host.Objects order; image names are gathered and printed
		// last, on one line.
		foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy))
		{
			Button button = go.GetComponent<Button>();
			Text text = go.GetComponent<Text>();
			Slider slider = go.GetComponent<Slider>();
			Image image = go.GetComponent<Image>();
			if (button != null)
			{
				// A button's caption is every enabled, non-empty Text beneath it, joined with ' /
				// '. That is why a Text whose parent is a button is not listed again on its own.
				string label = string.Join(" / ", go.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text != string.Empty).Select(t => Plain(t.text)));
				screen.AppendLine("  [" + (button.interactable ? "button" : "button, off") + "] " + Path(go) + (label == string.Empty ? "" : ": " + label));
			}
			else if (text != null && text.enabled && text.text != string.Empty && (go.transform.parent == null || go.transform.parent.GetComponent<Button>() == null))
			{
				screen.AppendLine("  " + Path(go) + ": " + Plain(text.text));
			}
			// A slider prints its value with two decimals, for example 0.50.
			if (slider != null) screen.AppendLine("  [bar] " + Path(go) + " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			if (image != null && image.enabled) images.Add(go.name);
		}
		if (images.Count > 0) screen.AppendLine("  [images] " + string.Join(" ", images));
		return screen.ToString();
	}

	static string Plain(string rich)
	{
		// Drops rich-text tags, then squeezes whitespace: '<b>BIG</b>' followed by a line break
		// and ' WIN!' becomes 'BIG WIN!'.
		return Regex.Replace(Regex.Replace(rich, "<[^>]+>", string.Empty), "\\s+", " ").Trim();
	}
}
