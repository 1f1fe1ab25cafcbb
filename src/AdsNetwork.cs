/*
 * Wraps five ad networks (AdMob, Unity Ads, Chartboost, AdColony and StartApp) behind static
 * methods that other scripts can call without a reference to the component. Start, on the scene's
 * instance, loads or caches ads from each network and hooks the reward callbacks, so the static
 * show methods depend on it having run first. ShowNonIncentiveAd picks one network by a priority
 * string and falls back through the others that are enabled and ready. ShowIncentiveAd tries Unity
 * Ads or Chartboost rewarded video and raises IncentiveAdReward when a reward callback fires. A
 * RemoveAds value other than 0 in PlayerPrefs is checked before creating banners, showing the
 * splash and showing non-rewarded ads.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class AdsNetwork : MonoBehaviour {
	public delegate void AdReward();
	/// <summary>
	/// Raised with no arguments when a Unity rewarded video finishes or Chartboost reports a
	/// completed rewarded video; listeners grant the reward themselves.
	/// </summary>
	public static event AdReward IncentiveAdReward;
	/// <summary>
	/// Static so the static show methods can reach the ad objects that the instance creates in
	/// Start; the id strings are passed to each SDK unchanged.
	/// </summary>
	private static string admobBannerId = "YOUR_ADMOB_BANNER_ID";
	private static string admobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
	private static BannerView bannerView;
	private static InterstitialAd admobInterstitial;
	private static string unityGameId = "YOUR_UNITY_GAME_ID";
	private static string adcolonyAppId = "YOUR_ADCOLONY_APP_ID";
	private static string adcolonyZoneId = "YOUR_ADCOLONY_ZONE_ID";
	/// <summary>
	/// Receives StartApp load results: a successful load marks an interstitial as available, while
	/// a failed one leaves the flag false, so ShowNonIncentiveAd skips StartApp until a later load
	/// succeeds.
	/// </summary>
	public class StartappAdEventListener : StartApp.StartAppWrapper.AdEventListener
	{
		public void onReceiveAd()
		{
			isStartappInterstitialLoaded = true;
		}

		public void onFailedToReceiveAd()
		{
		}
	}


	private static StartappAdEventListener startappAdEventListener = new StartappAdEventListener();
	/// <summary>
	/// True only between a received StartApp ad and its display; showing it clears the flag and
	/// immediately requests the next ad.
	/// </summary>
	private static bool isStartappInterstitialLoaded = false;

	// Use this for initialization
	void Start () {
        // Runs once when the component starts, and every static show method reads state that is
        // set up here.
        LoadAdmobBanner();
        LoadAdmobInterstitial();
        InitializeUnityAdvertisement();
        SetupChartboostDelegate();
        CacheChartboostInterstitial();
        CacheChartboostRewardedVideo();
        ConfigureAdcolony();
		InitializeStartappSDK ();
		LoadStartappInterstitial ();
    }

    void OnGUI ()
	{
		ShowStartappSplash ();
	}


	void LoadAdmobBanner ()
	{
        // A RemoveAds value of 0 means ads are allowed; when ads are removed bannerView stays
        // null, and Show, Hide and Destroy do nothing.
        if(PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
        	bannerView = new BannerView (admobBannerId, AdSize.Banner, AdPosition.Top);
			AdRequest request = new AdRequest.Builder ().Build ();
			bannerView.LoadAd (request);
        }
	}

	public static void ShowAdmobBanner ()
	{
		bannerView?.Show ();
	}

	public static void HideAdmobBanner ()
	{
		bannerView?.Hide ();
	}

	public static void DestroyAdmobBanner ()
	{
		bannerView?.Destroy ();
	}

	void LoadAdmobInterstitial ()
	{
		admobInterstitial = new InterstitialAd (admobInterstitialId);
		AdRequest request = new AdRequest.Builder ().Build();
		admobInterstitial.LoadAd (request);
		// The close handler is attached to each newly created interstitial, so every closed ad
		// triggers the load of a replacement.
		admobInterstitial.OnAdClosed += HandleAdmobInterstitialOnAdClosed;
	}

	void HandleAdmobInterstitialOnAdClosed (object sender, EventArgs args)
	{
		// Builds a new InterstitialAd and handler each time rather than reusing the closed one,
		// which is destroyed first.
		admobInterstitial.Destroy ();
		LoadAdmobInterstitial ();
	}

	void InitializeUnityAdvertisement ()
	{
		if (Advertisement.isSupported) {
			// The false argument turns off test mode; on unsupported platforms Unity Ads is never
			// initialized.
			Advertisement.Initialize (unityGameId, false);
		}
	}

	void SetupChartboostDelegate ()
	{
        // Chartboost reports completion through this static event, which
        // HandleChartboostVideoReward turns into IncentiveAdReward.
        Chartboost.didCompleteRewardedVideo += HandleChartboostVideoReward;
    }

    void CacheChartboostInterstitial ()
	{
		// Caching at HomeScreen matters because the show paths check and show only that location.
		Chartboost.cacheInterstitial (CBLocation.HomeScreen);
	}

	void CacheChartboostRewardedVideo ()
	{
		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
	}

	void ConfigureAdcolony ()
	{
        AdColony.Configure ("version:1.0,store:google", adcolonyAppId, adcolonyZoneId);
        // Plain assignment replaces any handler set earlier rather than adding to it.
        AdColony.OnVideoFinished = HandleAdcolonyVideoReward;
    }

	void InitializeStartappSDK ()
	{
		StartApp.StartAppWrapper.init ();
	}

	void LoadStartappBanner ()
	{
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
		    StartApp.StartAppWrapper.addBanner (StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
        }
    }

	public static void RemoveStartappBanner ()
	{
		StartApp.StartAppWrapper.removeBanner ();
	}

	void ShowStartappSplash ()
	{
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
		    StartApp.StartAppWrapper.showSplash ();
        }
    }

	static void LoadStartappInterstitial ()
	{
        StartApp.StartAppWrapper.loadAd (startappAdEventListener);
	}

	/// <summary>
	/// Shows at most one non-rewarded ad. The priority string, one of unity, admob, chartboost,
	/// adcolony or startapp (case-sensitive), picks the network tried first; the rest follow in the
	/// order admob, unity, chartboost, adcolony, startapp, skipping the first pick. Each network
	/// needs its flag true and an ad ready. For example, priority chartboost with no cached
	/// Chartboost interstitial, admob false and Unity ready shows the Unity ad. Any other priority
	/// string, or a RemoveAds value other than 0, shows nothing.
	/// </summary>
	public static void ShowNonIncentiveAd (string priority, bool admob, bool unity, bool chartboost, bool adcolony, bool startapp)
	{
        
		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {
            if (priority.Equals("unity"))
            {
                if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (chartboost && Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (adcolony && AdColony.IsVideoAvailable(adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(adcolonyZoneId);
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    // The flag is cleared before the reload so the same StartApp ad is not offered
                    // twice; the listener sets it again when the next ad arrives.
                    StartApp.StartAppWrapper.showAd();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
                }
            }
            else if (priority.Equals("admob"))
            {
                if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (chartboost && Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (adcolony && AdColony.IsVideoAvailable(adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(adcolonyZoneId);
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
                }
            }
            else if (priority.Equals("chartboost"))
            {
                if (chartboost && Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (adcolony && AdColony.IsVideoAvailable(adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(adcolonyZoneId);
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
                }
            }
            else if (priority.Equals("adcolony"))
            {
                if (adcolony && AdColony.IsVideoAvailable(adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(adcolonyZoneId);
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (chartboost && Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
                }
            }
            else if (priority.Equals("startapp"))
            {
                if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (chartboost && Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (adcolony && AdColony.IsVideoAvailable(adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(adcolonyZoneId);
                }
            }
        }
	}

    /// <summary>
    /// Tries only Unity Ads and Chartboost rewarded video, with the priority string deciding which
    /// goes first; any other string shows nothing. Unlike ShowNonIncentiveAd it does not check
    /// RemoveAds, and when neither network is ready nothing is shown and no reward fires.
    /// </summary>
    public static void ShowIncentiveAd(string priority)
    {
        if (priority.Equals("unity"))
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // The result callback is how Unity Ads reports whether the rewarded video was
                // finished, skipped or failed.
                ShowOptions options = new ShowOptions()
                {
                    resultCallback = HandleUnityAdvertisementReward
                };
                Advertisement.Show("rewardedVideo", options);
            }
            else if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
            {
                Chartboost.showRewardedVideo(CBLocation.HomeScreen);
            }
        }
        else if (priority.Equals("chartboost"))
        {
            if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
            {
                Chartboost.showRewardedVideo(CBLocation.HomeScreen);
            }
            else if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowOptions options = new ShowOptions()
                {
                    resultCallback = HandleUnityAdvertisementReward
                };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    static void HandleUnityAdvertisementReward(ShowResult showResult)
    {
        // Skipped or failed views grant nothing; only Finished raises the reward event.
        if (showResult != ShowResult.Finished)
        {
            return;
        }

        // With no subscribers the event is null, so the check avoids calling it.
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }

    /// <summary>
    /// The location and reward amount from Chartboost are ignored; every completed video raises the
    /// same event.
    /// </summary>
    static void HandleChartboostVideoReward(CBLocation location, int reward)
    {
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }

    void HandleAdcolonyVideoReward (bool ad_was_shown)
	{
	}
}
