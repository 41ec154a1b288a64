using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the INI settings at url (section lines "[name]", then "key=value" lines) and keeps
/// them for every scene.
/// </summary>
public class Config : MonoBehaviour
{
	public string url;

	public delegate void FinishDownload(string error);

	static Dictionary<string, string> values;

	/// <summary>
	/// finish gets the download's error, null when it worked.
	/// </summary>
	public IEnumerator Download(FinishDownload finish)
	{
		WWW www = new WWW(url);
		yield return www;

		if (www.error == null)
		{
			Read(www.text);
		}

		if (finish != null)
		{
			finish(www.error);
		}
	}

	static void Read(string text)
	{
		values = new Dictionary<string, string>();
		string section = "";
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2).Trim();
			}
			else if (line.Contains("="))
			{
				int split = line.IndexOf('=');
				values[section + "/" + line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
		}
	}

	/// <summary>
	/// Null when the setting is missing or nothing was downloaded yet.
	/// </summary>
	public static string GetValue(string section, string key)
	{
		string value;
		return values != null && values.TryGetValue(section + "/" + key, out value) ? value : null;
	}

	/// <summary>
	/// 0 when the setting is missing or not a number.
	/// </summary>
	public static int GetInt(string section, string key)
	{
		int value;
		int.TryParse(GetValue(section, key), out value);
		return value;
	}
}
