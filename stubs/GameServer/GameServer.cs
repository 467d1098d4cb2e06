// Stand-in for the game's PHP server: a small HTTP server on 127.0.0.1 that takes the "boltcmd" form
// field (the command and its arguments joined by new lines) at php_bolt_user.php and php_bolt_ver.php,
// and answers in the formats the scripts read. It keeps each user's save string in memory; a user's
// rubies are the ruby count in that string. Any other address answers 404.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	readonly HttpListener m_Listener = new HttpListener();
	readonly Dictionary<string, string> m_Saves = new Dictionary<string, string>();
	int m_PayCount;

	/// <summary>Settings: the newest app version and where an older one is sent to update; the rank list's size and refresh interval.</summary>
	public string m_LatestVersion = "103";
	public string m_UpdateUrl = "market://details?id=game";
	public int m_MaxRank = 100;
	public int m_RankInterval = 21600;

	public int Port { get; private set; }

	/// <summary>Starts listening on 127.0.0.1 at the port, or at a free port when it is 0.</summary>
	public GameServer(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_Listener.Start();
		Task.Run(Serve);
	}

	/// <summary>The save string the server keeps for a user, or null.</summary>
	public string GetSave(string userId)
	{
		lock (m_Saves)
		{
			string s;
			return m_Saves.TryGetValue(userId, out s) ? s : null;
		}
	}

	async Task Serve()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = await m_Listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			string body;
			using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
			{
				body = r.ReadToEnd();
			}
			string reply = Answer(ctx.Request.Url.AbsolutePath, FormField(body, "boltcmd"));
			ctx.Response.StatusCode = reply == null ? 404 : 200;
			byte[] data = Encoding.UTF8.GetBytes(reply ?? "not found");
			ctx.Response.OutputStream.Write(data, 0, data.Length);
			ctx.Response.Close();
		}
	}

	static string FormField(string body, string name)
	{
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == name)
			{
				return WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}
		return null;
	}

	/// <summary>The reply to a command posted at a path, or null for an address the server does not serve.</summary>
	public string Answer(string path, string boltcmd)
	{
		if (boltcmd == null)
		{
			return null;
		}
		string[] a = boltcmd.Split('\n');
		lock (m_Saves)
		{
			if (path.EndsWith("/php_bolt_ver.php") && a[0] == "app_ver" && a.Length == 3)
			{
				return Version(a[2]) < Version(m_LatestVersion) ? m_UpdateUrl : string.Empty;
			}
			if (!path.EndsWith("/php_bolt_user.php"))
			{
				return null;
			}
			if (a[0] == "kakao_login" && a.Length == 2)
			{
				string save = GetSave(a[1]) ?? string.Empty;
				return string.Join("\n", "1001", "0", save, Rubies(save).ToString(CultureInfo.InvariantCulture), "0");
			}
			if (a[0] == "save_info" && a.Length == 3)
			{
				m_Saves[a[1]] = a[2];
				return "1001";
			}
			if (a[0] == "pay_ready" && a.Length == 4)
			{
				m_Saves[a[1]] = a[3];
				return "pay-" + a[1] + "-" + (++m_PayCount) + "-" + a[2];
			}
			if (a[0] == "rank_list" && a.Length == 2)
			{
				return RankList();
			}
		}
		return "-1";
	}

	static int Version(string v)
	{
		int n;
		return int.TryParse(v, out n) ? n : 0;
	}

	// The "rc" value of a save string ("name,value,name,value...").
	static int Rubies(string save)
	{
		return Value(save, "rc");
	}

	static int Value(string save, string name)
	{
		string[] s = save.Split(',');
		for (int i = 0; i + 1 < s.Length; i += 2)
		{
			int n;
			if (s[i] == name && int.TryParse(s[i + 1], out n))
			{
				return n;
			}
		}
		return 0;
	}

	// Max rank, interval, then rank, id, name, nation flag, score, max win and image of each user, ranked by
	// the stage they have reached, then the count.
	string RankList()
	{
		List<KeyValuePair<string, int>> users = new List<KeyValuePair<string, int>>();
		foreach (KeyValuePair<string, string> s in m_Saves)
		{
			users.Add(new KeyValuePair<string, int>(s.Key, Value(s.Value, "us")));
		}
		users.Sort((x, y) => y.Value != x.Value ? y.Value.CompareTo(x.Value) : string.CompareOrdinal(x.Key, y.Key));
		if (users.Count > m_MaxRank)
		{
			users.RemoveRange(m_MaxRank, users.Count - m_MaxRank);
		}
		List<string> parts = new List<string> { m_MaxRank.ToString(CultureInfo.InvariantCulture), m_RankInterval.ToString(CultureInfo.InvariantCulture) };
		for (int i = 0; i < users.Count; i++)
		{
			parts.AddRange(new[] { (i + 1).ToString(CultureInfo.InvariantCulture), users[i].Key, users[i].Key, "0", users[i].Value.ToString(CultureInfo.InvariantCulture), "0", string.Empty });
		}
		parts.Add(users.Count.ToString(CultureInfo.InvariantCulture));
		return string.Join("\n", parts);
	}

	public void Dispose()
	{
		m_Listener.Stop();
		m_Listener.Close();
	}
}
