using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
	static Dictionary<FieldInfo, object> initial;
	static GameServer server;

	// What the game printed since the run began.
	public static StringWriter Output;

	// A new run of the program: an empty world, the game's static fields as at start-up (mutable
	// objects dropped), and the given data folder or a new one.
	public static string Start(string data = null)
	{
		Engine.Reset();
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(Score).Assembly.GetTypes())
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
					{
						object value = field.GetValue(null);
						initial[field] = value is string || field.FieldType.IsValueType ? value : null;
					}
				}
			}
		}
		foreach (var pair in initial)
		{
			pair.Key.SetValue(null, pair.Value);
		}
		Output = new StringWriter();
		Console.SetOut(Output);
		data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Engine.dataPath = data;
		return data;
	}

	// The game server stand-in on a free loopback port, with the game's calls sent to it through
	// the proxy setting.
	public static GameServer Server()
	{
		if (server != null)
		{
			server.Stop();
		}
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer(port);
		server.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		return server;
	}

	public const string Config = "[AdMob]\nbannerTime=30\nfullRate=100\n[Notice]\nurl=\n";

	// The program as the README starts it, with the server stand-in, on the main menu; data is the
	// device's folder, new unless given; before runs once the server is up.
	public static string Game(string config = Config, string data = null, Action before = null)
	{
		data = Start(data);
		Server();
		if (before != null)
		{
			before();
		}
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "config.ini"), config);
		Levels.Start(Path.Combine(data, "config.ini"), data);
		Do("wait 0.1");
		return data;
	}

	// The main menu, then the stage, through the buttons.
	public static void Stage(int stage = 1)
	{
		Game();
		Do("call Panel Main OnClickStart", "click Button Stage " + stage, "wait 0.5");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	public static UISprite Sprite(string name) { return Find(name).GetComponent<UISprite>(); }
	public static int Count(string text) { return Output.ToString().Split(text).Length - 1; }
}
