// The host's part: builds the levels, loads Main and plays it from commands read from standard
// input, one a line (see the README). Arguments: the config file and the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads commands from standard input one line at a time. Each command except show, quit, wait and
/// unknown ones is followed by a single Engine.Frame; wait runs Engine.Run for the given amount
/// instead.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string config = args.Length > 0 ? args[0] : "src/config.ini";
		string data = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "game-data");
		Levels.Start(config, data);
		Console.WriteLine("Main menu loaded. Type commands; `show` lists what is on screen.");
		string line;
		// The loop stops on quit, at end of input (ReadLine gives null), or once Engine.quit is
		// set, which is checked before each read.
		while (!Engine.quit && (line = Console.ReadLine()) != null && Run(line))
		{
		}
	}

	// Runs one command; false for quit. Every command but show and quit ends with a frame.
	public static bool Run(string line)
	{
		// Empty entries are dropped, so names are rebuilt with single spaces: "click  Button  OK"
		// finds "Button OK".
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "quit":
				return false;
			case "show":
				Console.Write(Show(rest));
				return true;
			case "wait":
				Engine.Run(Number(words[1]));
				return true;
			case "key":
				Engine.Key(rest);
				break;
			case "touch":
				Engine.Touch(Number(words[1]), Number(words[2]));
				break;
			case "click":
				Send(rest, "OnClick", null);
				break;
			case "press":
				Send(rest, "OnPress", true);
				break;
			case "release":
				Send(rest, "OnPress", false);
				break;
			case "drag":
				// The last two words are the drag delta and the words between are the name. For
				// example, "drag Drag Area 10 -5" sends (10, -5) to "Drag Area".
				Send(string.Join(" ", words.Skip(1).Take(words.Length - 3)), "OnDrag",
					new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1])));
				break;
			case "call":
				Call(words);
				break;
			case "hit":
				// The two names are separated by a comma, as in "hit Rocket, Tank". Contact runs
				// only when both are found.
				string[] names = rest.Split(',');
				GameObject a = Find(names[0].Trim());
				GameObject b = names.Length > 1 ? Find(names[1].Trim()) : null;
				if (a != null && b != null)
				{
					Engine.Contact(a, b);
				}
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				return true;
		}
		Engine.Frame();
		return true;
	}

	static float Number(string text)
	{
		// Invariant culture, so "0.5" parses the same in any locale. A missing or malformed number
		// throws out of Run.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("No object named '" + name + "'");
		}
		return go;
	}

	static void Send(string name, string message, object value)
	{
		GameObject go = Find(name);
		if (go != null)
		{
			go.SendMessage(message, value);
		}
	}

	// call NAME METHOD [ARG]: the longest run of words that names an object is the name.
	static void Call(string[] words)
	{
		// end runs down from the last word to index 2. The name is words 1 to end-1, the method is
		// words[end], and words[end+1], if any, is the argument. For "call UI Root Foo 3", "UI
		// Root Foo" is tried first, then "UI Root" with method Foo and argument 3.
		for (int end = words.Length - 1; end > 1; --end)
		{
			GameObject go = GameObject.Find(string.Join(" ", words.Skip(1).Take(end - 1)));
			if (go != null)
			{
				go.SendMessage(words[end], end + 1 < words.Length ? Argument(words[end + 1]) : null);
				return;
			}
		}
		Console.WriteLine("No object in '" + string.Join(" ", words.Skip(1)) + "'");
	}

	/// <summary>
	/// Tried in this order: "3" gives an int, "true" a bool, "1,2" a Vector2, and anything else a
	/// float such as 3.5.
	/// </summary>
	static object Argument(string text)
	{
		int whole;
		bool flag;
		if (int.TryParse(text, out whole))
		{
			return whole;
		}
		if (bool.TryParse(text, out flag))
		{
			return flag;
		}
		string[] xy = text.Split(',');
		return xy.Length == 2 ? (object)new Vector2(Number(xy[0]), Number(xy[1])) : Number(text);
	}

	// The active objects (under name), one a line, with what can be read of each; a run of like
	// siblings is one line with a count.
	public static string Show(string name)
	{
		var text = new StringBuilder();
		if (name.Length > 0)
		{
			GameObject go = Find(name);
			if (go != null)
			{
				Describe(go, "", text);
			}
			return text.ToString();
		}
		foreach (GameObject root in Engine.Roots())
		{
			Describe(root, "", text);
		}
		foreach (string label in Engine.guiLabels)
		{
			text.AppendLine("GUI label \"" + label + "\"");
		}
		return text.ToString();
	}

	/// <summary>
	/// Only children active on their own are listed. Each child's subtree is rendered separately so
	/// that consecutive identical blocks can be compared as text.
	/// </summary>
	static void Describe(GameObject go, string indent, StringBuilder text)
	{
		text.AppendLine(indent + Line(go));
		var lines = new List<string>();
		for (int i = 0; i < go.transform.childCount; ++i)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if (child.activeSelf)
			{
				var part = new StringBuilder();
				Describe(child, indent + "  ", part);
				lines.Add(part.ToString());
			}
		}
		for (int i = 0; i < lines.Count;)
		{
			int same = 1;
			while (i + same < lines.Count && lines[i + same] == lines[i])
			{
				same++;
			}
			// TrimEnd removes only the final newline, so for a multi-line block the count goes on
			// its last line, e.g. "Bar x3".
			text.Append(same == 1 ? lines[i] : lines[i].TrimEnd() + " x" + same + Environment.NewLine);
			i += same;
		}
	}

	// A widget's position is on the screen and left out.
	static string Line(GameObject go)
	{
		var line = new StringBuilder(go.name);
		Vector3 p = go.transform.position;
		// Objects at the origin, within Vector3's equality tolerance, show no position.
		if (p != Vector3.zero && go.GetComponent<UIWidget>() == null)
		{
			line.Append(" at " + p);
		}
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
		{
			line.Append(" text \"" + label.text + "\"" + Colour(label.color));
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null)
		{
			line.Append(" sprite " + sprite.spriteName + Colour(sprite.color));
			// The fill is shown only when it is below 1.
			if (sprite.fillAmount < 1)
			{
				line.Append(" fill " + sprite.fillAmount.ToString("0.00"));
			}
		}
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null)
		{
			line.Append(texture.enabled && texture.mainTexture != null ? " texture " + texture.mainTexture.name : " no texture");
		}
		Camera camera = go.GetComponent<Camera>();
		if (camera != null)
		{
			line.Append(" angles " + go.transform.eulerAngles + " fov " + camera.fieldOfView);
		}
		Enemy enemy = go.GetComponent<Enemy>();
		if (enemy != null)
		{
			line.Append(" hp " + enemy.hp);
		}
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying)
		{
			line.Append(" sound playing");
		}
		Animator animator = go.GetComponent<Animator>();
		if (animator != null)
		{
			line.Append(" fly " + animator.GetBool("fly"));
		}
		return line.ToString();
	}

	static string Colour(Color c)
	{
		// White is the default and prints nothing unless the alpha is below 1; any other colour
		// prints in full.
		if (c.r == 1 && c.g == 1 && c.b == 1)
		{
			return c.a < 1 ? " alpha " + c.a.ToString("0.00") : "";
		}
		return " colour " + c;
	}
}
