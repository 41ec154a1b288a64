// A plain stand-in for Unity 4's runtime services: time, input, screen, application, player
// prefs, resources, logging, WWW and immediate-mode GUI labels, with only the members the game
// calls. The host sets input and the data path through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		// The frame's step times timeScale.
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	// Counts game time, so a pause stops it.
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode
	{
		Escape,
		Space,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// Holds what the host set for one frame.
	public static class Input
	{
		internal static readonly List<KeyCode> nextKeys = new List<KeyCode>();
		internal static readonly List<Touch> nextTouches = new List<Touch>();
		static KeyCode[] keys = new KeyCode[0];
		static Touch[] touches = new Touch[0];

		internal static void NextFrame()
		{
			keys = nextKeys.ToArray();
			touches = nextTouches.ToArray();
			nextKeys.Clear();
			nextTouches.Clear();
		}

		public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(keys, key) >= 0; }

		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}

		// There are no keyboard axes.
		public static float GetAxis(string axisName) { return 0f; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-data");

		// False only where the editor draws gizmos while the scene doesn't play.
		public static bool isPlaying = true;

		// At the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void LoadLevel(string name)
		{
			int index = Engine.LevelIndex(name);
			if(index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			LoadLevel(index);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}

		// There is no browser: the address is printed.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	// Kept in a file under persistentDataPath, so values outlive the run.
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static void Load()
		{
			if(loadedFrom == FilePath)
			{
				return;
			}
			loadedFrom = FilePath;
			values.Clear();
			if(File.Exists(FilePath))
			{
				foreach(string line in File.ReadAllLines(FilePath))
				{
					int split = line.LastIndexOf('=');
					values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			Load();
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach(var pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class SystemInfo
	{
		// Stable for the machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Resources
	{
		// What the host registered under that path, else null.
		public static Object Load(string path)
		{
			Object asset;
			return Engine.resources.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { Console.WriteLine("DrawLine " + start + " " + end + " " + color); }
	}

	// A file:// address reads the file; an http:// one does a real GET, honouring http_proxy. The
	// request is waited for here; `yield return www` resumes on the next frame.
	public class WWW
	{
		public readonly string url;
		public readonly string error;
		public readonly byte[] bytes;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if(url.StartsWith("file://"))
				{
					bytes = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				using(var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
				using(HttpResponseMessage response = client.GetAsync(url).Result)
				{
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					if(!response.IsSuccessStatusCode)
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch(Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}

		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get { return new Texture2D { name = Path.GetFileName(url.Split('?')[0]) }; }
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		// Kept for the host to show.
		public static void Label(Rect position, string text, GUIStyle style) { Engine.guiLabels.Add(text); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
