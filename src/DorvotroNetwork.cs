/*
 * Sends GET requests to functionURL plus a path and query, and hands the response text to a
 * callback when the request ends. Send builds the full URL, then starts the Send2Server coroutine,
 * which waits on a WWW request.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 네트워크 처리 부분
/// </summary>
public class DorvotroNetwork : MonoBehaviour
{
	public delegate void delegateResult(string text);
	public bool isTest;
	public string functionURL = "http://game-api.example/api/";

	/// <param name="function"> 결과 함수</param>
	public void Send(string protocol, delegateResult function)
	{

		protocol = functionURL + protocol;
		if (isTest)
		{
			// This appends to an existing query, so protocol must already contain a '?' with
			// parameters.
			protocol += "&st=D";
		}
		StartCoroutine(Send2Server(protocol, function));
		// Only the part before the query string is logged.
		print("Send : " + protocol.Split('?')[0]);
	}

	/// <summary>
	/// 실제로 서버에 전송하는 부분
	/// </summary>
	public IEnumerator Send2Server(string url, delegateResult function)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			// 완료
			if (function != null)
			{
				function(www.text);
			}
			Debug.Log("Send : result = " + www.text);
		}
		else
		{
			// 실패
			if (function != null)
			{
				Debug.Log("Error : " + www.error);
				Debug.Log("www.text : " + www.text);
				// On failure the callback receives null instead of text, so callbacks must handle
				// null.
				function(null);
			}
		}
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
