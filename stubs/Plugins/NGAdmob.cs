// A plain stand-in for the AdMob ad plug-in: no ads are fetched or shown; each call prints what it
// does.
using UnityEngine;

public static class NGAdmob
{
	static bool interstitialRequested;

	public static void Init() { Debug.Log("NGAdmob: Init"); }
	public static void Show() { Debug.Log("NGAdmob: Show banner"); }
	public static void Hide() { Debug.Log("NGAdmob: Hide banner"); }

	public static void RequestInterstitial()
	{
		interstitialRequested = true;
		Debug.Log("NGAdmob: RequestInterstitial");
	}

	// Ready once one was requested.
	public static bool isInterstitialReady() { return interstitialRequested; }

	public static void DisplayInterstitial()
	{
		interstitialRequested = false;
		Debug.Log("NGAdmob: DisplayInterstitial");
	}
}
