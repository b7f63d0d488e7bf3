/*
 * Checks the ad calls by what they print: Log captures each call's console output, and the static
 * interstitial state is set by hand between calls to play the part of the ad SDK's callbacks. The
 * base constructor clears that state and the banner before every test, so the request count starts
 * at zero.
 */
using UnityEngine;
using Xunit;
using States = MoPubManager.INTERSTITIAL_STATES;

// The ads: the MoPub rotation, the AdMob banner and the Upsight placements.
public class AdTests : EngineTest
{
	[Fact]
	public void EveryThirdPlayAsksForTheVideoAndALoadedAdIsShown()
	{
		// A first request in a fresh state asks for the all-interstitial unit and leaves the state
		// LOADING; the third request, after forcing SHOWN, asks for the video unit.
		Assert.Contains(AdManager.MP_AllInterstitial, Log(AdManager.RequestMopub));
		Assert.Equal(States.LOADING, MoPubManager.INTERSTITIAL_AD_STATE);
		MoPubManager.INTERSTITIAL_AD_STATE = States.LOADED;
		Assert.Contains("MoPub interstitial shown", Log(AdManager.ShowMopub));
		Assert.Equal(States.SHOWN, MoPubManager.INTERSTITIAL_AD_STATE);
		AdManager.RequestMopub();
		MoPubManager.INTERSTITIAL_AD_STATE = States.SHOWN;
		Assert.Contains(AdManager.MP_VIDEO, Log(AdManager.RequestMopub));
		Assert.Contains("Ad is not ready", Log(AdManager.ShowMopub));
	}

	[Fact]
	public void NoRequestWhileOneLoadsNorOnceAdsAreRemoved()
	{
		MoPubManager.INTERSTITIAL_AD_STATE = States.LOADING;
		// While a load is in flight, and later once ads are removed, neither load call may log a
		// request.
		Assert.DoesNotContain("requested", Log(AdManager.LoadMopubInterstitial));
		Assert.DoesNotContain("requested", Log(AdManager.LoadMopubVideo));
		MoPubManager.INTERSTITIAL_AD_STATE = States.NONE;
		PreferenceManager.AdsRemoved = true;
		Assert.DoesNotContain("requested", Log(AdManager.LoadMopubInterstitial));
		Assert.DoesNotContain("requested", Log(AdManager.LoadMopubVideo));
	}

	[Fact]
	public void BannerIsShownOnceLoadedUnlessAdsAreRemovedAndHiddenOnRequest()
	{
		Assert.Contains("Banner shown", Log(AdManager.loadBanner));
		Assert.Contains("Banner hidden", Log(AdManager.hideAdmob));
		PreferenceManager.AdsRemoved = true;
		// Both logs are joined so that one check covers loading and re-showing the banner.
		Assert.DoesNotContain("Banner shown", Log(AdManager.loadBanner) + Log(AdManager.showAdmob));
	}

	[Fact]
	public void PlacementGoesToTheUpsightManager()
	{
		new GameObject("Upsight") { tag = "UpsightManager" }.AddComponent<UpsightAdmanager>();
		// The tagged manager object must be live before the call; its log line shows the
		// placement's name, here store_open.
		Assert.Contains("Upsight content request: store_open", Log(() => AdManager.ShowPHContent(AdManager.PH_STOREOPEN)));
	}
}
