// Stand-in for the game's leaderboard server (default.aspx): an HttpListener on 127.0.0.1 that keeps users and scores in memory and answers the Actions that AspNetConnect sends.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class RankServer
{
	class User
	{
		public int id;
		public string name;
		public string country = "", province = "", city = "";
		public int score;
		public readonly Dictionary<int, int> levels = new Dictionary<int, int> ();
	}

	// As many rows as the rank window holds (AspNet.RANKMAX).
	const int Rows = 50;

	HttpListener m_Listener;
	Thread m_Thread;
	readonly List<User> m_Users = new List<User> ();
	readonly System.Random m_Random = new System.Random (1);

	/// <summary>The address to put in AspNetConnect.urlHeader, e.g. "http://127.0.0.1:40123/default.aspx".</summary>
	public string Url { get; private set; }

	string m_Store;

	/// <summary>Listens on a free port of 127.0.0.1 and answers on its own thread until Stop. With a store file the users
	/// outlive the app, as on the real server: read from it here, written to it on Stop.</summary>
	public void Start (string store = null)
	{
		m_Store = store;
		if (store != null && File.Exists (store))
			foreach (string line in File.ReadAllLines (store)) {
				string[] c = line.Split ('|');
				User u = new User { id = int.Parse (c [0]), name = c [1], country = c [2], province = c [3], city = c [4], score = int.Parse (c [5]) };
				for (int i = 6; i + 1 < c.Length; i += 2) u.levels [int.Parse (c [i])] = int.Parse (c [i + 1]);
				m_Users.Add (u);
			}
		while (m_Listener == null) {
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			HttpListener listener = new HttpListener ();
			listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			try {
				listener.Start ();
			} catch (HttpListenerException) {
				// Someone took the port in between: try another.
				listener.Close ();
				continue;
			}
			m_Listener = listener;
			Url = "http://127.0.0.1:" + port + "/default.aspx";
		}
		m_Thread = new Thread (Serve) { IsBackground = true, Name = "RankServer" };
		m_Thread.Start ();
	}

	public void Stop ()
	{
		if (m_Listener == null) return;
		m_Listener.Close ();
		m_Listener = null;
		if (m_Store == null) return;
		List<string> lines = new List<string> ();
		lock (m_Users)
			foreach (User u in m_Users) {
				string line = string.Join ("|", u.id, u.name, u.country, u.province, u.city, u.score);
				foreach (KeyValuePair<int, int> l in u.levels) line += "|" + l.Key + "|" + l.Value;
				lines.Add (line);
			}
		Directory.CreateDirectory (Path.GetDirectoryName (m_Store));
		File.WriteAllLines (m_Store, lines);
	}

	void Serve ()
	{
		HttpListener listener = m_Listener;
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext ();
			} catch (Exception) {
				return;
			}
			string text;
			lock (m_Users)
				text = context.Request.Url.AbsolutePath == "/default.aspx" ? Answer (context.Request.QueryString) : null;
			if (text == null) {
				context.Response.StatusCode = 404;
				text = string.Empty;
			}
			byte[] body = Encoding.UTF8.GetBytes (text);
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			try {
				context.Response.OutputStream.Write (body, 0, body.Length);
				context.Response.Close ();
			} catch (Exception) {
			}
		}
	}

	string Answer (NameValueCollection q)
	{
		User user = Find (q ["ID"] ?? q ["id"]);
		switch (q ["Action"]) {
		case "generateuser":
			if (Array.IndexOf (new[] { "cn", "jp", "kr", "en" }, q ["type"]) < 0) return "no generate type";
			user = new User { id = m_Users.Count + 1, name = NewName () };
			m_Users.Add (user);
			return user.id + "|" + user.name;
		case "check":
			return user == null ? "no user" : user.name;
		case "generatename":
			return user == null ? "no user" : NewName ();
		case "modifyname":
			string name = q ["UserName"];
			if (user == null || string.IsNullOrEmpty (name) || name.Contains ("|") || name.Contains ("#")) return "-1";
			foreach (User u in m_Users)
				if (u != user && u.name == name) return "-1";
			user.name = name;
			return user.id.ToString ();
		case "update":
			if (user == null) return "no user";
			user.country = q ["Country"] ?? "";
			user.province = q ["Province"] ?? "";
			user.city = q ["City"] ?? "";
			user.score = Number (q ["Score"]);
			return "update success";
		case "setlevelscore":
			if (user == null) return "no user";
			user.levels [Number (q ["level"])] = Number (q ["score"]);
			return "update success";
		case "getlevelrank":
			int level = Number (q ["level"]);
			if (user == null || !user.levels.ContainsKey (level)) return "0";
			List<User> players = m_Users.FindAll (u => u.levels.ContainsKey (level));
			players.Sort ((a, b) => a.levels [level] != b.levels [level] ? b.levels [level].CompareTo (a.levels [level]) : a.id.CompareTo (b.id));
			return level + "|" + (players.IndexOf (user) + 1);
		case "rank_region":
			return Ranks (q ["RankType"], user);
		default:
			return "no action";
		}
	}

	/// <summary>"type#row#...#ownrow": the best players of the user's region, then the user's own row; rows are name|score|country|province|city|rank.</summary>
	string Ranks (string type, User user)
	{
		if (Array.IndexOf (new[] { "global", "country", "province", "city" }, type) < 0) return "no rank type";
		if (user == null) return "no user";
		if (type != "global" && user.country == "") return "no country";
		if ((type == "province" || type == "city") && user.province == "") return "no province";
		if (type == "city" && user.city == "") return "no city";
		List<User> region = m_Users.FindAll (u =>
			type == "global" ||
			u.country == user.country && (type == "country" || u.province == user.province && (type == "province" || u.city == user.city)));
		region.Sort ((a, b) => a.score != b.score ? b.score.CompareTo (a.score) : a.id.CompareTo (b.id));
		StringBuilder reply = new StringBuilder (type);
		for (int i = 0; i < region.Count && i < Rows; i++)
			reply.Append ('#').Append (Row (region [i], i + 1));
		return reply.Append ('#').Append (Row (user, region.IndexOf (user) + 1)).ToString ();
	}

	static string Row (User u, int rank)
	{
		return string.Join ("|", u.name, u.score, Known (u.country), Known (u.province), Known (u.city), rank);
	}

	// An unknown place is sent as "NULL", which the game's list lines leave blank.
	static string Known (string place) { return place == "" ? "NULL" : place; }

	User Find (string id)
	{
		int n;
		return int.TryParse (id, out n) ? m_Users.Find (u => u.id == n) : null;
	}

	static int Number (string s)
	{
		int n;
		return int.TryParse (s, out n) ? n : 0;
	}

	/// <summary>A fresh player name, unused by anyone else.</summary>
	string NewName ()
	{
		for (;;) {
			string name = "Racer" + m_Random.Next (1000, 10000);
			if (m_Users.Find (u => u.name == name) == null) return name;
		}
	}
}
