// Stand-in for the MoPub ads plug-in: requests and shows are logged. There is no ad network here,
// so nothing marks an ad LOADED but a test's own call.
using UnityEngine;

public class MoPubManager
{
	public enum INTERSTITIAL_STATES { NONE, LOADING, LOADED, SHOWN }

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
}

public static class MoPubAndroid
{
	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		Debug.Log("MoPub interstitial requested: " + adUnitId);
	}

	public static void showInterstitialAd(string adUnitId)
	{
		Debug.Log("MoPub interstitial shown: " + adUnitId);
	}
}
