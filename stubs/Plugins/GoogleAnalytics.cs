// A plain stand-in for the Google Analytics plug-in: a logged screen is printed, not sent.
using UnityEngine;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title) { Debug.Log("GoogleAnalytics: " + title); }
}
