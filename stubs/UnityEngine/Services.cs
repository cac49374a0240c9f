// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs (kept in a file whose path is
// a setting), SystemInfo, Application (Quit ends the host loop, OpenURL prints the URL), Debug,
// Resources (finds no asset), WWW/WWWForm (a form posted over HTTP, its reply text held), and the
// Android bridge as a phone stand-in (runs UI-thread runnables, keeps the clipboard).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode down;
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && down == key; }
	}

	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		/// <summary>The file the values are kept in; setting it reads that file afresh.</summary>
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		/// <summary>
		/// Each set writes the whole file at once, while Unity keeps changes in memory until Save
		/// or a normal quit.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "device-" + Environment.MachineName;
	}

	public enum SystemLanguage { English }

	public static class Application
	{
		/// <summary>
		/// The language is always English here, not the device's language as in Unity.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.quit = true;
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) { return null; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>Posts the form when made and holds the reply; a coroutine yielding it resumes the next frame.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = string.Empty;
		public string error;
		public bool isDone { get { return true; } }

		public WWW(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		/// <summary>The text the phone's clipboard holds.</summary>
		public static string primaryClip;
		readonly string className;
		string text;

		public AndroidJavaObject(string className) { this.className = className; }

		/// <summary>
		/// Only runOnUiThread and setPrimaryClip do anything, and every other method name is
		/// ignored. The runnable runs at once on the calling thread rather than being queued to the
		/// Android UI thread.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread")
			{
				((AndroidJavaRunnable)args[0])();
			}
			else if (methodName == "setPrimaryClip")
			{
				primaryClip = ((AndroidJavaObject)args[0]).text;
				Debug.Log("Clipboard: " + primaryClip);
			}
		}

		public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(methodName + ":" + args[0]); }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			// No Java method is called: the object returned only keeps the last argument as its
			// text, which setPrimaryClip later reads.
			return (T)(object)new AndroidJavaObject(className) { text = (string)args[args.Length - 1] };
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
