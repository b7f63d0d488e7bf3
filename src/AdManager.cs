/*
 * Holds the ad settings and the static helpers that request, show and hide an AdMob bottom banner,
 * send Upsight content requests, and switch MoPub requests between an interstitial unit and a
 * video unit. Static fields carry the shared state: bannerView for the banner, and
 * MoPubManager.INTERSTITIAL_AD_STATE, which each load sets to LOADING and a successful show sets
 * to SHOWN. PreferenceManager.AdsRemoved blocks banner loading, banner showing and MoPub loading,
 * but not hiding. RequestMopub and ShowMopub read the same play counter, and only RequestMopub
 * changes it, so a request followed by a show picks the same branch. Instances of the class exist
 * only to host the SDK event handlers.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdManager 
{

	/*******************************************************************/
	/*		     SENTINEL                                              */
	/*******************************************************************/

	public const string TAPJOY_APP_SECRET_KEY						=	"YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID								=	"YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_RECONNECT_ID 						=	"YOUR_TAPJOY_RECONNECT_ID";
	
    public const string FB_LIKE 									=	"https://www.facebook.com";
        
    public const string CB_APPID 									= 	"YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE 							= 	"YOUR_CHARTBOOST_APP_SIGNATURE";

	public const string HeyzapSDK_PublisherID						= 	"YOUR_HEYZAP_PUBLISHER_ID";				//Heyzap
	public const string AdMob_BannerAd								= 	"YOUR_ADMOB_BANNER_AD_UNIT_ID";		//AdMob
   	public const string AdMob_AllInterstitial						= 	"YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";		//AdMob
	
	/// <summary>
	/// Placement tags passed to ShowPHContent; for example, MainMenu sends PH_MAINMENU from Start
	/// and PH_MOREGAMES from its more-games button.
	/// </summary>
	public const string PH_GAMELAUNCH								= 	"game_launch";									//upSight
	public const string PH_GAMELAUNCH_ADS							= 	"ads_game_launch";								//upSight
	public const string PH_GAMERESUME								= 	"game_resume";									//upSight
	public const string PH_LEVELCOMPLETE							= 	"level_complete";								//upSight
	public const string PH_STOREOPEN								= 	"store_open";									//upSight
	public const string PH_MAINMENU									= 	"main_menu";									//upSight
	public const string PH_MOPUB									= 	"mopub_ads";									//upSight
	public const string PH_MOREGAMES								= 	"more_games";									//upSight
	public const string PH_GANGWARSPROMO							= 	"gangwars_promo";								//upSight	
	public const string PH_GANGWARSLEADERBOARDPROMO					= 	"gangwars_leaderboard_promo"; 					//upSight
	public const string PH_INAPPOPEN								= 	"iap_open"; 									//upSight

	/*******************************************************************/
	/*		     SENTINEL                                              */
	/*******************************************************************/

	public const int P_ANDROID 	= 0;
	public const int P_AMAZON  	= 1;
	public const int PLATFORM 	= P_ANDROID;
	
	public const string MP_BannerAd									= 	"YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial	   			   			= 	"YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO			   			   			= 	"YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	public static bool Islaunched = false;
	
	public static bool isRateUsShowing = false;

	#region Tapjoy
	public static bool TAPJOY_INIT = false;

	#endregion
	
	#region ADMOB
	/// <summary>
	/// Stays null until the first RequestAdmobBanner call, and each later call replaces it, so Show
	/// and Hide act on the newest banner only.
	/// </summary>
	public static BannerView bannerView;
	public static InterstitialAd interstitial;

	public static bool isBannerLoaded = false;
	public static bool areAdsInitialized = false;
	public static bool isExitPressed = false;

	/// <summary>
	/// Builds a bottom banner and attaches the load handlers to a fresh instance before loading.
	/// When the ad loads, HandleAdLoaded calls showAdmob, so the banner appears on its own unless
	/// ads were removed in the meantime.
	/// </summary>
	public static void RequestAdmobBanner(){
		AdManager handler = new AdManager();
		bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
		bannerView.OnAdLoaded += handler.HandleAdLoaded;
		bannerView.OnAdFailedToLoad += handler.HandleAdFailedToLoad;
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}
	
	public static void ShowAdmobBanner()
	{
		// With no banner requested yet, showing does nothing instead of throwing.
		if( bannerView != null) {
			bannerView.Show();
		}
	}
	public static void HideAdmobBanner()
	{
		if( bannerView != null) {
			bannerView.Hide();
		}
	}
	
	/// <summary>
	/// Skips the request when ads are removed, and catches any SDK exception so a failed ad cannot
	/// stop the caller.
	/// </summary>
	public static void loadBanner() {
		if(PreferenceManager.AdsRemoved == false) {
			try {
				RequestAdmobBanner();
			} catch { }
		}
	}
	
	public static void showAdmob() {
		if(PreferenceManager.AdsRemoved == false) {
			try {
				ShowAdmobBanner();
			} catch { }
		}
	}
	
	/// <summary>
	/// Has no AdsRemoved check, so MainMenu.AdStatus can hide the banner right after it sets that
	/// flag.
	/// </summary>
	public static void hideAdmob() {
		try
		{
				Debug.Log("Banner is now Hide");
				HideAdmobBanner();
		} catch { }
	}
	
	//---------------------------------------------- Ad Callbacks
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
		// Goes through showAdmob rather than calling Show directly, so a purchase that removes ads
		// while the banner is still loading keeps it hidden.
		showAdmob();
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: "
		                    + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}

	/// <summary>
	/// The interstitial handlers below only write to the log.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
		                    + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}
	
	//---------------------------------------------- Ad Callbacks

	#endregion

	#region PHUpsight

	public static void ShowPHContent(string tag)
	{
		// Each call repeats the tag lookup in the upSightAdmanager property below.
		upSightAdmanager.SendContentRequest(tag);
	}

	#endregion


	#region MOPUB

	/// <summary>
	/// Raises the play counter on every call and loads the video unit on each third call. For
	/// example, a counter of 5 becomes 6, and 6 % 3 == 0 selects the video; 7 and 8 load the
	/// interstitial.
	/// </summary>
	public static void RequestMopub()
	{
		PreferenceManager.NumberOfTimesGameIsPlayed++;
		Debug.Log("Mopub Inside RequestAdMobInterstitial");
		if(PreferenceManager.NumberOfTimesGameIsPlayed % 3 == 0)
		{
			Debug.Log("Mopub video load request");
			LoadMopubVideo();
		}
		else
		{
			 LoadMopubInterstitial();
			Debug.Log("Mopub full load request");

		}
	}

	public static void ShowMopub()
	{
		Debug.Log("Mopub Inside ShowAdmonInterstitial");
		// Uses the same modulo on the unchanged counter, so the branch matches the last
		// RequestMopub. Both branches end in ShowMopubContent.
		if(PreferenceManager.NumberOfTimesGameIsPlayed % 3 == 0)
		{
			Debug.Log("Mopub video show request");
			ShowMopubContent ();
		}
		else
		{
			Debug.Log("Mopub full show request");
			ShowMopubContent ();
		}
	}

	public static void LoadMopubInterstitial()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");
		if(!PreferenceManager.AdsRemoved)
		{
			// Skips the request while an ad is LOADED or LOADING, so repeated calls do not stack
			// requests. The state becomes LOADING at once, and further loads are skipped until
			// something moves it out of those two states.
			if(MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitialAd(MP_AllInterstitial, string.Empty);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
			}
			else
			{
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void LoadMopubVideo()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubVideo");
		if(PreferenceManager.AdsRemoved)
			return;
		if(MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
		{
			Debug.Log("AD_LOG: Loading Interstitial. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			// The video shares the interstitial state field, so a pending interstitial blocks a
			// video load, and the reverse also holds.
			MoPubAndroid.requestInterstitialAd(MP_VIDEO, string.Empty);
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
		}
		else
		{
			Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
		}
	}

	public static void ShowMopubContent()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		Debug.Log("AD_LOG: Mopub full show");
		// Shows only when the state is LOADED. Setting SHOWN afterwards lets the next load request
		// go through.
		if(MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
		{
			MoPubAndroid.showInterstitialAd(MP_AllInterstitial);
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.SHOWN;
		}
		else
		{
			Debug.Log("AD_LOG: Ad is not ready. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
		}
	}

	#endregion

	public static void cacheChartBoost()
	{
	}

	public static void showChartBoost()
	{
	}

	/// <summary>
	/// Runs a tag search and GetComponent on every access. If no object carries the UpsightManager
	/// tag, the search returns null and the GetComponent call throws.
	/// </summary>
	public static UpsightAdmanager upSightAdmanager { 
		get {
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}
}
