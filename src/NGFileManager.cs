using UnityEngine;
using System.IO;

/// <summary>
/// Keeps downloaded files on the device, under the app's data folder.
/// </summary>
public class NGFileManager
{
	/// <summary>
	/// Where the file behind url is kept: its file name under the data folder.
	/// </summary>
	public static string LocalPath(string url)
	{
		string name = url.Split('?')[0];
		name = name.Substring(name.LastIndexOf('/') + 1);
		return Path.Combine(Application.persistentDataPath, name);
	}

	public static void SaveFile(byte[] bytes, string path)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, bytes);
	}
}
