// Stand-in for the game's server, which is not rebuilt. It listens on 127.0.0.1 and answers form
// posts: "version" (always success), "pay" (email, amount, device_id: each device has a fixed
// number of claims per period; the reply says how many are left and the seconds until they come
// back, or refuses with a message when none are left), "user" (device_id, email: the claims left
// and seconds counted the same way, the device's referral code, made at random the first time a
// device asks and kept, and the messages it was given, when any) and "ranking" (email: the points
// paid per email, highest first, or a refusal when that email was never paid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly int claimsPerPeriod;
	readonly double periodSeconds;
	readonly Dictionary<string, List<DateTime>> claims = new Dictionary<string, List<DateTime>>();
	readonly Dictionary<string, double> points = new Dictionary<string, double>();
	readonly Dictionary<string, string> referralCodes = new Dictionary<string, string>();
	/// <summary>Messages for every user check, each with a "title" and a "message".</summary>
	public List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();
	public readonly string url;

	public GameServer(int port, int claimsPerPeriod, double periodSeconds)
	{
		this.claimsPerPeriod = claimsPerPeriod;
		this.periodSeconds = periodSeconds;
		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(url);
	}

	public void Start()
	{
		listener.Start();
		Task.Run(Serve);
	}

	public void Dispose() { listener.Close(); }

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
				.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : string.Empty);
			string reply;
			lock (claims)
			{
				reply = JsonSerializer.Serialize(Answer(context.Request.Url.AbsolutePath.Trim('/'), form));
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	Dictionary<string, object> Answer(string action, Dictionary<string, string> form)
	{
		form.TryGetValue("email", out string email);
		DateTime now = DateTime.UtcNow;
		List<DateTime> used = null;
		if (form.TryGetValue("device_id", out string device))
		{
			if (!claims.TryGetValue(device, out used)) claims[device] = used = new List<DateTime>();
			used.RemoveAll(t => (now - t).TotalSeconds >= periodSeconds);
		}
		if (action == "user")
		{
			if (!referralCodes.ContainsKey(device)) referralCodes[device] = Guid.NewGuid().ToString("N").Substring(0, 8);
			Dictionary<string, object> reply = ClaimsLeft(used, now);
			reply["referral_code"] = referralCodes[device];
			if (messages.Count > 0) reply["messages"] = messages;
			return reply;
		}
		if (action == "pay")
		{
			if (used.Count >= claimsPerPeriod)
			{
				return new Dictionary<string, object> { { "success", 0 }, { "message", "NO CLAIMS LEFT ON THIS DEVICE\nCOME BACK LATER" } };
			}
			used.Add(now);
			points.TryGetValue(email, out double paid);
			points[email] = paid + double.Parse(form["amount"], CultureInfo.InvariantCulture);
			return ClaimsLeft(used, now);
		}
		if (action == "ranking")
		{
			if (email == null || !points.ContainsKey(email))
			{
				return new Dictionary<string, object> { { "success", 0 }, { "error_message", "USER NOT FOUND" } };
			}
			return new Dictionary<string, object> {
				{ "success", 1 },
				{ "ranking", points.OrderByDescending(p => p.Value).Select(p => new Dictionary<string, object> { { "email", p.Key }, { "points", p.Value } }).ToList() } };
		}
		return new Dictionary<string, object> { { "success", 1 }, { "version", "1.1" } };
	}

	/// <summary>The claims the device has left in the period, and the seconds until its oldest comes back.</summary>
	Dictionary<string, object> ClaimsLeft(List<DateTime> used, DateTime now)
	{
		return new Dictionary<string, object> {
			{ "success", 1 },
			{ "tickets_remaining_device", claimsPerPeriod - used.Count },
			{ "time_remaining_device", used.Count == 0 ? 0 : (int)Math.Ceiling(periodSeconds - (now - used[0]).TotalSeconds) } };
	}
}
