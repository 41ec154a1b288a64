/*
 * Checks GameNetwork's calls against the GameServer that Fresh.Server starts, and how Score merges
 * the device's best scores with the server's.
 */
using System;
using UnityEngine;
using Xunit;

public class ServerTests
{
	// The server's answer, handed to the callback in the frame after the call.
	static NGJson Call(Action<DorvotroNetwork.delegateResult> call)
	{
		// If the callback never runs, the sentinel is what gets parsed; a callback handed null
		// makes Call return null.
		string answer = "no answer";
		call(text => answer = text);
		Engine.Frame();
		return answer == null ? null : new NGJson(answer);
	}

	[Fact]
	public void GameNetworkCallsReachTheServerAndAFailedCallHandsNull()
	{
		Fresh.Start();
		GameServer server = Fresh.Server();
		try
		{
			Assert.Equal("y", Call(f => GameNetwork.CreateID("ann", "pw 1", f)).GetData(0, "r"));
			Assert.Equal("y", Call(f => GameNetwork.LogIn("ann", "pw 1", f)).GetData(0, "r"));
			// A wrong password answers n instead of y.
			Assert.Equal("n", Call(f => GameNetwork.LogIn("ann", "pw 2", f)).GetData(0, "r"));

			Call(f => GameNetwork.SetScore("ann", 70, f));
			Call(f => GameNetwork.SetScore("bob", 90, f));
			Assert.Equal("70", Call(f => GameNetwork.GetScore("ann", f)).GetData(0, "score"));
			// Rank puts higher scores first, so bob's 90 puts ann's 70 second.
			Assert.Equal("2", Call(f => GameNetwork.GetRank("ann", f)).GetData(0, "rank"));
			NGJson top = Call(f => GameNetwork.GetTopRank(f));
			Assert.Equal("bob", top.GetData(0, "id"));
			Assert.Equal("ann", top.GetData(1, "id"));
			Assert.Equal("y", Call(f => GameNetwork.PlayLog("ann", f)).GetData(0, "r"));

			Call(f => GameNetwork.SetData("ann", "stage1", 40, f));
			Call(f => GameNetwork.SetData("bob", "stage1", 60, f));
			Assert.Equal("40", Call(f => GameNetwork.GetData("ann", "stage1", f)).GetData(0, "value"));
			Assert.Equal("stage1", Call(f => GameNetwork.GetData("ann", f)).GetData(0, "key"));
			Assert.Equal("2", Call(f => GameNetwork.GetDataRank("ann", "stage1", f)).GetData(0, "rank"));
			// Asking for the top 1 gives a single row, so row 1 is null.
			NGJson best = Call(f => GameNetwork.GetDataTopRank("stage1", 1, f));
			Assert.Equal("60", best.GetData(0, "value"));
			Assert.Null(best.GetData(1, "value"));
		}
		finally
		{
			server.Stop();
		}
		// Once the server is stopped, a call hands back null.
		Assert.Null(Call(f => GameNetwork.GetScore("ann", f)));
	}

	[Fact]
	public void ServerScoreRaisesABestScoreButNeverLowersTheSavedOne()
	{
		Fresh.Start();
		GameServer server = Fresh.Server();
		try
		{
			string id = SystemInfo.deviceUniqueIdentifier;
			Call(f => GameNetwork.SetData(id, "stage1", 30, f));
			Call(f => GameNetwork.SetData(id, "stage2", 80, f));
			PlayerPrefs.SetInt("stage1", 50);

			// Init keeps the higher score of device and server: 50 on the device beats the
			// server's 30, 80 comes from the server, and a stage that neither has is 0. One frame
			// lets the server's answer arrive.
			Score.Init();
			Engine.Frame();
			Assert.Equal(50, Score.GetBestScore(1));
			Assert.Equal(80, Score.GetBestScore(2));
			Assert.Equal(0, Score.GetBestScore(3));
		}
		finally
		{
			server.Stop();
		}
	}
}
