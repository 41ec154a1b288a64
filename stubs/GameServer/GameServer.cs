// A plain stand-in for the game's own HTTP server (which can't be had here),
// written from GameNetwork's calls. It keeps everything in memory while it runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
	int port;
	HttpListener listener;
	readonly object storeLock = new object();
	readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
	// gc -> id -> score
	readonly Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
	// gc -> id -> play count
	readonly Dictionary<string, Dictionary<string, long>> plays = new Dictionary<string, Dictionary<string, long>>();
	// gc -> key -> id -> value
	readonly Dictionary<string, Dictionary<string, Dictionary<string, long>>> data = new Dictionary<string, Dictionary<string, Dictionary<string, long>>>();

	public GameServer(int port)
	{
		this.port = port;
	}

	public void Start()
	{
		listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		HttpListener l = listener;
		Thread thread = new Thread(() => Serve(l));
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		if (listener != null)
		{
			listener.Close();
			listener = null;
		}
	}

	void Serve(HttpListener l)
	{
		while (l.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = l.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		Dictionary<string, string> q = ParseQuery(context.Request.Url.Query);
		Console.WriteLine(path);
		int status = 200;
		List<Dictionary<string, string>> rows;
		lock (storeLock)
		{
			rows = Handle(path, q, ref status);
		}
		if (rows == null || rows.Count == 0)
			rows = new List<Dictionary<string, string>> { new Dictionary<string, string> { { "r", "n" } } };
		byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(rows));
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json";
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	List<Dictionary<string, string>> Handle(string path, Dictionary<string, string> q, ref int status)
	{
		string id = Get(q, "id"), pw = Get(q, "pw"), gc = Get(q, "gc"), ky = Get(q, "ky");
		long number;
		switch (path.ToLowerInvariant())
		{
			case "/api/acc/createid.aspx":
				if (id == null || pw == null || accounts.ContainsKey(id))
					return null;
				accounts[id] = pw;
				return Row();
			case "/api/acc/login.aspx":
				if (id == null || pw == null || !accounts.ContainsKey(id) || accounts[id] != pw)
					return null;
				return Row();
			case "/api/score/setscore.aspx":
				if (id == null || gc == null || !long.TryParse(Get(q, "sc"), out number))
					return null;
				Table(scores, gc)[id] = number;
				return Row();
			case "/api/score/getscore.aspx":
				if (id == null || gc == null || !Table(scores, gc).TryGetValue(id, out number))
					return null;
				return Row("score", number.ToString());
			case "/api/score/getrank.aspx":
				return id == null || gc == null ? null : Rank(Table(scores, gc), id);
			case "/api/score/gettoprank.aspx":
				return gc == null ? null : Top(Table(scores, gc), Get(q, "tn"), "score");
			case "/api/log/playlog.aspx":
				if (id == null || gc == null)
					return null;
				Dictionary<string, long> counts = Table(plays, gc);
				counts.TryGetValue(id, out number);
				counts[id] = number + 1;
				return Row("count", (number + 1).ToString());
			case "/api/data/setdata.aspx":
				if (id == null || gc == null || ky == null || !long.TryParse(Get(q, "vl"), out number))
					return null;
				Table(Table(data, gc), ky)[id] = number;
				return Row();
			case "/api/data/getdata.aspx":
				if (id == null || gc == null || ky == null || !Table(Table(data, gc), ky).TryGetValue(id, out number))
					return null;
				return Row("key", ky, "value", number.ToString());
			case "/api/data/getdataall.aspx":
				if (id == null || gc == null)
					return null;
				List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
				foreach (KeyValuePair<string, Dictionary<string, long>> pair in Table(data, gc).OrderBy(p => p.Key, StringComparer.Ordinal))
				{
					if (pair.Value.TryGetValue(id, out number))
						rows.AddRange(Row("key", pair.Key, "value", number.ToString()));
				}
				return rows;
			case "/api/data/getrank.aspx":
				return id == null || gc == null || ky == null ? null : Rank(Table(Table(data, gc), ky), id);
			case "/api/data/gettoprankx.aspx":
				return gc == null || ky == null ? null : Top(Table(Table(data, gc), ky), Get(q, "tn"), "value");
		}
		status = 404;
		return null;
	}

	static List<Dictionary<string, string>> Rank(Dictionary<string, long> values, string id)
	{
		long mine;
		if (!values.TryGetValue(id, out mine))
			return null;
		return Row("rank", (1 + values.Values.Count(v => v > mine)).ToString());
	}

	static List<Dictionary<string, string>> Top(Dictionary<string, long> values, string tn, string name)
	{
		int count;
		if (!int.TryParse(tn, out count))
			count = 10;
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		foreach (KeyValuePair<string, long> pair in values.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal).Take(count))
			rows.AddRange(Row("id", pair.Key, name, pair.Value.ToString()));
		return rows;
	}

	static List<Dictionary<string, string>> Row(params string[] fields)
	{
		Dictionary<string, string> row = new Dictionary<string, string> { { "r", "y" } };
		for (int i = 0; i + 1 < fields.Length; i += 2)
			row[fields[i]] = fields[i + 1];
		return new List<Dictionary<string, string>> { row };
	}

	static Dictionary<string, T> Table<T>(Dictionary<string, Dictionary<string, T>> tables, string name)
	{
		Dictionary<string, T> table;
		if (!tables.TryGetValue(name, out table))
		{
			table = new Dictionary<string, T>();
			tables[name] = table;
		}
		return table;
	}

	static string Get(Dictionary<string, string> q, string name)
	{
		string value;
		return q.TryGetValue(name, out value) && value.Length > 0 ? value : null;
	}

	static Dictionary<string, string> ParseQuery(string query)
	{
		Dictionary<string, string> q = new Dictionary<string, string>();
		foreach (string part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = part.IndexOf('=');
			string name = eq < 0 ? part : part.Substring(0, eq);
			string value = eq < 0 ? "" : part.Substring(eq + 1);
			q[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
		}
		return q;
	}

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		GameServer server = new GameServer(port);
		server.Start();
		Console.WriteLine("GameServer listening on port " + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
