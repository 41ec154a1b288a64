/*
 * Static wrappers for the game server's account, score, log and key-value data calls. Each one
 * builds a relative path and query tagged with gameCode. It passes that path to Send on one shared
 * GameNetwork component, which is created on a new GameObject the first time it is needed. Results
 * arrive later through the callback, which gets null on failure.
 */
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 게임별 서버 처리 부분
/// </summary>
public class GameNetwork : DorvotroNetwork
{
	/// <summary>
	/// Added as the gc parameter to every request that carries it.
	/// </summary>
	public static int gameCode = 3;
	static GameNetwork gameNetwork;
	static GameNetwork GetNetwork()
	{
		if (gameNetwork == null)
		{
			// The object is not kept across scene loads. After a load the cached reference
			// compares equal to null and a new one is made, and requests still running on the old
			// one stop.
			GameObject goNetwork = new GameObject("DorvotroNetwork");
			goNetwork.AddComponent<GameNetwork>();
			gameNetwork = goNetwork.GetComponent<GameNetwork>();
		}

		return gameNetwork;
	}

	/// <summary>
	/// ID 생성
	/// </summary>
	public static void CreateID(string id, string pw, delegateResult function)
	{
		print("CreateID");
		string sendText = "acc/CreateID.aspx?id=" + WWW.EscapeURL(id) + "&pw=" + WWW.EscapeURL(pw);
		GetNetwork().Send(sendText, function);
	}

	public static void LogIn(string id, string pw, delegateResult function)
	{
		string sendText = "acc/LogIn.aspx?id=" + WWW.EscapeURL(id) + "&pw=" + WWW.EscapeURL(pw);
		GetNetwork().Send(sendText, function);
	}
	public static void SetScore(string id, int score, delegateResult function)
	{
		string sendText;
		// For example, a score of 1500 appears as sc=1500.
		sendText = "score/SetScore.aspx?id=" + WWW.EscapeURL(id) + "&gc=" + gameCode + "&sc=" + score;
		GetNetwork().Send(sendText, function);
	}

	public static void GetScore(string id, delegateResult function)
	{
		string sendText;
		sendText = "score/GetScore.aspx?id=" + WWW.EscapeURL(id) + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	public static void GetRank(string id, delegateResult function)
	{
		string sendText;
		sendText = "score/GetRank.aspx?id=" + WWW.EscapeURL(id) + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	public static void GetTopRank(delegateResult function)
	{
		string sendText;
		sendText = "score/GetTopRank.aspx?gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	/// <summary>
	/// 게임 log
	/// </summary>
	public static void PlayLog(string id, delegateResult function = null)
	{
		string sendText;
		sendText = "Log/PlayLog.aspx?id=" + WWW.EscapeURL(id) + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	// 데이터 저장
	public static void SetData(string id, string key, int value, delegateResult function = null)
	{
		string sendText;
		sendText = "Data/SetData.aspx?id=" + WWW.EscapeURL(id) + "&ky=" + WWW.EscapeURL(key) + "&vl=" + value + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	// 데이터 가져오 기
	public static void GetData(string id, string key, delegateResult function = null)
	{
		string sendText;
		sendText = "Data/GetData.aspx?id=" + WWW.EscapeURL(id) + "&ky=" + WWW.EscapeURL(key) + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	// 전체 데이터 가져오기
	public static void GetData(string id, delegateResult function = null)
	{
		string sendText;
		sendText = "Data/GetDataAll.aspx?id=" + WWW.EscapeURL(id) + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	// key에 대한 id의 순위
	public static void GetDataRank(string id, string key, delegateResult function = null)
	{
		string sendText;
		sendText = "Data/GetRank.aspx?id=" + WWW.EscapeURL(id) + "&ky=" + WWW.EscapeURL(key) + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	/// <summary>
	/// 상위 key
	/// </summary>
	public static void GetDataTopRank(string key, int count, delegateResult function = null)
	{
		string sendText;
		sendText = "Data/GetTopRankX.aspx?ky=" + WWW.EscapeURL(key) + "&tn=" + count + "&gc=" + gameCode;
		GetNetwork().Send(sendText, function);
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
