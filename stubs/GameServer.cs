// Stand-in for the game's server, which is not rebuilt. It listens on 127.0.0.1 and answers form
// posts: "version" (always success), "pay" (email, amount, device_id: each device has a fixed
// number of claims per period; the reply says how many are left and the seconds until they come
// back, or refuses with a message when none are left) and "ranking" (email: the points paid per
// email, highest first, or a refusal when that email was never paid).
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
		if (action == "pay")
		{
			DateTime now = DateTime.UtcNow;
			if (!claims.TryGetValue(form["device_id"], out List<DateTime> used)) claims[form["device_id"]] = used = new List<DateTime>();
			used.RemoveAll(t => (now - t).TotalSeconds >= periodSeconds);
			if (used.Count >= claimsPerPeriod)
			{
				return new Dictionary<string, object> { { "success", 0 }, { "message", "NO CLAIMS LEFT ON THIS DEVICE\nCOME BACK LATER" } };
			}
			used.Add(now);
			points.TryGetValue(email, out double paid);
			points[email] = paid + double.Parse(form["amount"], CultureInfo.InvariantCulture);
			return new Dictionary<string, object> {
				{ "success", 1 },
				{ "tickets_remaining_device", claimsPerPeriod - used.Count },
				{ "time_remaining_device", (int)Math.Ceiling(periodSeconds - (now - used[0]).TotalSeconds) } };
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
}
