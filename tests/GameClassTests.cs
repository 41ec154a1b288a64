/*
 * Unit checks for three game classes on their own: the signed angle from NGMath.ContAngle180, row
 * and key lookup in NGJson, and Config reading an ini file through its Download coroutine, keeping
 * its old values when a download fails.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameClassTests
{
	[Fact]
	public void ContAngle180IsSignedAndWrapsPast180()
	{
		// Turning from +z to +x gives +90 and from +z to -x gives -90, so the sign tells which
		// side the turn goes.
		Assert.Equal(90f, NGMath.ContAngle180(new Vector3(0, 0, 1), new Vector3(1, 0, 0)), 3);
		Assert.Equal(-90f, NGMath.ContAngle180(new Vector3(0, 0, 1), new Vector3(-1, 0, 0)), 3);
		// From 170 to -170 degrees is a 20 degree turn, not 340 the other way.
		Assert.Equal(20f, NGMath.ContAngle180(new Vector3(0.17365f, 0, -0.98481f), new Vector3(-0.17365f, 0, -0.98481f)), 2);
		Assert.Equal(-20f, NGMath.ContAngle180(new Vector3(-0.17365f, 0, -0.98481f), new Vector3(0.17365f, 0, -0.98481f)), 2);
	}

	[Fact]
	public void NGJsonReadsRowAndKeyAndGivesNullForMissing()
	{
		// There are two rows, indexed from 0; a key that a row lacks and a row past the end both
		// give null rather than throwing.
		var json = new NGJson("[{\"r\":\"y\",\"key\":\"stage2\"},{\"r\":\"y\",\"value\":\"40\"}]");
		Assert.Equal("stage2", json.GetData(0, "key"));
		Assert.Equal("40", json.GetData(1, "value"));
		Assert.Null(json.GetData(0, "value"));
		Assert.Null(json.GetData(2, "r"));
	}

	[Fact]
	public void ConfigReadsSectionsAndHandsAFailedDownloadsError()
	{
		string data = Fresh.Start();
		Directory.CreateDirectory(data);
		string file = Path.Combine(data, "config.ini");
		File.WriteAllText(file, "[AdMob]\nbannerTime=30\n[Notice]\nurl=http://x/a.png\nbannerTime=7\n");
		var config = new GameObject("Config").AddComponent<Config>();
		// The sentinel tells a callback that never ran apart from one that handed null for
		// success.
		string error = "not called";
		config.url = "file://" + file;
		config.StartCoroutine(config.Download(e => error = e));
		Engine.Frame();
		Assert.Null(error);
		Assert.Equal(30, Config.GetInt("AdMob", "bannerTime"));
		// bannerTime is read per section, so the same key gives 30 under AdMob and 7 under Notice.
		Assert.Equal(7, Config.GetInt("Notice", "bannerTime"));
		Assert.Equal("http://x/a.png", Config.GetValue("Notice", "url"));
		Assert.Null(Config.GetValue("AdMob", "fullRate"));
		// A missing key gives null from GetValue and 0 from GetInt.
		Assert.Equal(0, Config.GetInt("AdMob", "fullRate"));

		config.url = "file://" + Path.Combine(data, "missing.ini");
		config.StartCoroutine(config.Download(e => error = e));
		Engine.Frame();
		Assert.NotNull(error);
		// A failed download hands back a non-null error and leaves the values read before in
		// place.
		Assert.Equal(30, Config.GetInt("AdMob", "bannerTime"));
	}
}
