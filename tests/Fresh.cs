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

	// A new run of the program: an empty world, the game's static fields as at start-up (mutable
	// objects dropped), and an empty data folder.
	public static string Start()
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
		string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Engine.dataPath = data;
		return data;
	}

	// The game server stand-in on a free loopback port, with the game's calls sent to it through
	// the proxy setting.
	public static GameServer Server()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new GameServer(port);
		server.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		return server;
	}
}
