using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new scene, RemoveAds unset and an empty output; the stand-ins print what
/// happened.
/// </summary>
public abstract class SceneTests
{
    private readonly StringWriter output = new StringWriter();

    protected SceneTests()
    {
        // Drops the scripts of earlier tests so they get no more frames and print nothing here.
        // PlayerLoop.time is not reset, so game time keeps growing across tests.
        PlayerLoop.Clear();
        // PlayerPrefs is a static dictionary kept for the whole run, and one test sets RemoveAds
        // to 1.
        PlayerPrefs.SetInt("RemoveAds", 0);
        Console.SetOut(output);
    }

    /// <summary>
    /// The lines printed since the last call.
    /// </summary>
    protected string[] Output()
    {
        // RemoveEmptyEntries drops the empty piece after the last newline; with nothing printed
        // the result is an empty array.
        string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        // Emptying the buffer makes the next call return only lines printed after this one.
        output.GetStringBuilder().Clear();
        return lines;
    }
}

public class AdsNetworkTests : SceneTests
{
    private static readonly string[] Networks = { "admob", "unity", "chartboost", "adcolony", "startapp" };

    /// <summary>
    /// The engine starts AdsNetwork in its first frame.
    /// </summary>
    private void StartAds()
    {
        // Adding the script queues it for frames, and the single 0.5 s frame of Run sends Start
        // and then OnGUI.
        new GameObject("Ads").AddComponent<AdsNetwork>();
        PlayerLoop.Run(0.5f);
    }

    private static void ShowNonIncentiveAd(string priority, Func<string, bool> flag)
    {
        // The lambda gives each network's flag by name, so network => network != priority turns
        // off only the priority's own network.
        AdsNetwork.ShowNonIncentiveAd(priority, flag("admob"), flag("unity"), flag("chartboost"), flag("adcolony"), flag("startapp"));
    }

    [Fact]
    public void StartLoadsAndReadiesEveryNetwork()
    {
        StartAds();
        // Compared as sets: the start lines may come in any order and may be mixed with others
        // such as the splash.
        Assert.Superset(new[]
        {
            "AdMob: banner loaded YOUR_ADMOB_BANNER_ID", "AdMob: interstitial loaded YOUR_ADMOB_INTERSTITIAL_ID",
            "UnityAds: initialised YOUR_UNITY_GAME_ID", "Chartboost: interstitial cached at Home Screen",
            "Chartboost: rewarded video cached at Home Screen", "AdColony: configured YOUR_ADCOLONY_APP_ID",
            "StartApp: initialised", "StartApp: interstitial loaded"
        }.ToHashSet(), Output().ToHashSet());
    }

    [Fact]
    public void OnGuiShowsTheSplashEveryFrame()
    {
        StartAds();
        Output();
        // One second is two frames, and each frame's OnGUI prints one splash line.
        PlayerLoop.Run(1f);
        Assert.Equal(new[] { "StartApp: splash shown", "StartApp: splash shown" }, Output());
    }

    [Fact]
    public void BannerCallsReachTheirNetworks()
    {
        StartAds();
        Output();
        AdsNetwork.ShowAdmobBanner();
        AdsNetwork.HideAdmobBanner();
        AdsNetwork.DestroyAdmobBanner();
        AdsNetwork.RemoveStartappBanner();
        Assert.Equal(new[] { "AdMob: banner shown", "AdMob: banner hidden", "AdMob: banner destroyed", "StartApp: banner removed" }, Output());
    }

    [Theory]
    [InlineData("admob", "AdMob: interstitial shown", "UnityAds: shown")]
    [InlineData("unity", "UnityAds: shown", "AdMob: interstitial shown")]
    [InlineData("chartboost", "Chartboost: interstitial shown at Home Screen", "AdMob: interstitial shown")]
    [InlineData("adcolony", "AdColony: video shown YOUR_ADCOLONY_ZONE_ID", "AdMob: interstitial shown")]
    [InlineData("startapp", "StartApp: interstitial shown", "AdMob: interstitial shown")]
    public void PriorityShowsItsNetworkFirstAndFallsBackWhenItsFlagIsOff(string priority, string first, string fallBack)
    {
        StartAds();
        Output();
        // With every flag on, the first printed line is the priority network's ad; later lines are
        // not checked.
        ShowNonIncentiveAd(priority, network => true);
        Assert.Equal(first, Output()[0]);
        // With only the priority's flag off, the first line names the fall-back: Unity Ads for
        // admob, AdMob for the rest.
        ShowNonIncentiveAd(priority, network => network != priority);
        Assert.Equal(fallBack, Output()[0]);
    }

    [Fact]
    public void UnknownPriorityOrAllFlagsOffShowNothing()
    {
        StartAds();
        Output();
        // An unknown priority shows nothing even with all flags on, and no flag on shows nothing
        // for any priority.
        ShowNonIncentiveAd("other", network => true);
        foreach (string priority in Networks)
        {
            ShowNonIncentiveAd(priority, network => false);
        }
        Assert.Empty(Output());
    }

    [Fact]
    public void ShownInterstitialsAreReloaded()
    {
        StartAds();
        Output();
        foreach (string network in new[] { "admob", "admob", "startapp", "startapp" })
        {
            // Each network is shown twice with only its flag on; the second show needs the reload
            // that the expected lines show after the first.
            ShowNonIncentiveAd(network, name => name == network);
        }
        Assert.Equal(new[]
        {
            "AdMob: interstitial shown", "AdMob: interstitial destroyed", "AdMob: interstitial loaded YOUR_ADMOB_INTERSTITIAL_ID",
            "AdMob: interstitial shown", "AdMob: interstitial destroyed", "AdMob: interstitial loaded YOUR_ADMOB_INTERSTITIAL_ID",
            "StartApp: interstitial shown", "StartApp: interstitial loaded",
            "StartApp: interstitial shown", "StartApp: interstitial loaded"
        }, Output());
    }

    [Fact]
    public void RewardedVideoByPriorityRaisesTheReward()
    {
        int rewards = 0;
        AdsNetwork.IncentiveAdReward += () => rewards++;
        StartAds();
        Output();
        AdsNetwork.ShowIncentiveAd("unity");
        Assert.Equal(new[] { "UnityAds: shown rewardedVideo" }, Output());
        Assert.Equal(1, rewards);
        AdsNetwork.ShowIncentiveAd("chartboost");
        Assert.Equal(new[] { "Chartboost: rewarded video shown at Home Screen" }, Output());
        // Every AdsNetwork started in this run has added its Chartboost handler.
        Assert.True(rewards > 1);
    }

    [Fact]
    public void RewardedVideoFallsBackWhenItsNetworkHasNothingCached()
    {
        StartAds();
        AdsNetwork.ShowIncentiveAd("chartboost");
        Output();
        // The first show at 843 used up the only cached Chartboost video, so this one falls back
        // to Unity Ads.
        AdsNetwork.ShowIncentiveAd("chartboost");
        Assert.Equal(new[] { "UnityAds: shown rewardedVideo" }, Output());
    }

    [Fact]
    public void RemoveAdsHoldsBackBannerInterstitialsAndSplashButNotRewardedVideos()
    {
        // Set before StartAds so that Start already sees RemoveAds.
        PlayerPrefs.SetInt("RemoveAds", 1);
        // As in a new session, where no banner has been made yet.
        typeof(AdsNetwork).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        StartAds();
        ShowNonIncentiveAd("admob", network => true);
        AdsNetwork.ShowAdmobBanner();
        AdsNetwork.HideAdmobBanner();
        AdsNetwork.DestroyAdmobBanner();
        string[] lines = Output();
        Assert.Contains("StartApp: interstitial loaded", lines);
        // The "shown" check also covers the splash, which the frame in StartAds would otherwise
        // print.
        Assert.DoesNotContain(lines, line => line.StartsWith("AdMob: banner") || line.EndsWith("shown"));
        AdsNetwork.ShowIncentiveAd("unity");
        Assert.Equal(new[] { "UnityAds: shown rewardedVideo" }, Output());
    }
}

public class PromotionTests : SceneTests
{
    /// <summary>
    /// Tests append the expected game id to this prefix.
    /// </summary>
    private const string StoreLink = "OpenURL https://play.google.com/store/apps/details?id=com.example.promo.";

    [Fact]
    public void BannerRotatesEveryFiveSeconds()
    {
        BannerPromotion banner = Program.Banner();
        // Printed as soon as the panel is built, before any frame runs.
        Assert.Contains("iTween: PunchScale TryNow loopType=loop time=1.5 x=0.1 y=0.1", Output());
        // Nine frames leave the first ad up; the tenth, at five seconds, steps it.
        PlayerLoop.Run(4.5f);
        Assert.Equal("Ad1 lit 0", Program.Seen(banner));
        PlayerLoop.Run(0.5f);
        Assert.Equal("Ad2 lit 1", Program.Seen(banner));
    }

    [Fact]
    public void BannerButtonsStepAndOpenTheShownGame()
    {
        BannerPromotion banner = Program.Banner();
        // Child 7 is RightArrow, child 5 TryNow and child 6 LeftArrow.
        banner.OnButtonClick(Program.ButtonAt(banner, 7));
        Assert.Equal("Ad2 lit 1", Program.Seen(banner));
        Output();
        banner.OnButtonClick(Program.ButtonAt(banner, 5));
        Assert.Equal(new[] { StoreLink + "game02" }, Output());
        banner.OnButtonClick(Program.ButtonAt(banner, 6));
        Assert.Equal("Ad1 lit 0", Program.Seen(banner));
    }

    [Fact]
    public void BannerWrapsBetweenFiveAndOne()
    {
        BannerPromotion banner = Program.Banner();
        // LeftArrow from Ad1 wraps to Ad5; the timed step then wraps from Ad5 back to Ad1.
        banner.OnButtonClick(Program.ButtonAt(banner, 6));
        Assert.Equal("Ad5 lit 4", Program.Seen(banner));
        PlayerLoop.Run(5f);
        Assert.Equal("Ad1 lit 0", Program.Seen(banner));
        banner.OnButtonClick(Program.ButtonAt(banner, 6));
        banner.OnButtonClick(Program.ButtonAt(banner, 7));
        Assert.Equal("Ad1 lit 0", Program.Seen(banner));
    }

    [Fact]
    public void IconsShowFiveDistinctGamesRedrawnEveryFiveSeconds()
    {
        IconPromotion icons = Program.Icons();
        Assert.Equal(Enumerable.Range(1, 5).Select(i => "iTween: PunchScale Icon" + i + " loopType=loop time=1.5 x=0.1 y=0.1"), Output());
        // One frame, so Start can draw the icons.
        PlayerLoop.Run(0.5f);
        for (int draw = 0; draw < 10; draw++)
        {
            string[] names = Program.Seen(icons).Split(' ');
            Assert.Equal(5, names.Distinct().Count());
            // Names look like Ad3; the number after the two letters must lie from 1 to 10.
            Assert.All(names, name => Assert.InRange(int.Parse(name.Substring(2)), 1, 10));
            for (int i = 1; i <= 5; i++)
            {
                // Clearing the sprites makes Seen throw on the next pass unless every icon was
                // redrawn.
                Program.ButtonAt(icons, i).GetComponent<Image>().sprite = null;
            }
            PlayerLoop.Run(5.5f);
        }
    }

    [Fact]
    public void IconClickOpensItsGame()
    {
        IconPromotion icons = Program.Icons();
        PlayerLoop.Run(0.5f);
        Button icon = Program.ButtonAt(icons, 3);
        // The click expects game03 while this sprite is Ad2, so the game opened is not taken from
        // the sprite now on the icon.
        icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("GFX/GamesPromotion/Icons/Ad2");
        Output();
        icons.OnButtonClick(icon);
        Assert.Equal(new[] { StoreLink + "game03" }, Output());
    }

    [Fact]
    public void FullScreenButtonsCloseThePanel()
    {
        FullScreenPromotion fullScreen = Program.FullScreen();
        // DownloadNow opens the first game and hides the panel; TryLater hides it without
        // printing.
        fullScreen.OnButtonClick(Program.ButtonAt(fullScreen, 0));
        Assert.Equal(new[] { StoreLink + "game01" }, Output());
        Assert.False(fullScreen.gameObject.activeSelf);
        fullScreen.gameObject.SetActive(true);
        fullScreen.OnButtonClick(Program.ButtonAt(fullScreen, 1));
        Assert.Empty(Output());
        Assert.False(fullScreen.gameObject.activeSelf);
    }

    [Fact]
    public void UnknownButtonDoesNothing()
    {
        BannerPromotion banner = Program.Banner();
        FullScreenPromotion fullScreen = Program.FullScreen();
        Output();
        // Each panel ignores a button from another panel: nothing changes and nothing prints.
        banner.OnButtonClick(Program.ButtonAt(fullScreen, 0));
        fullScreen.OnButtonClick(Program.ButtonAt(banner, 5));
        Assert.Equal("Ad1 lit 0", Program.Seen(banner));
        Assert.True(fullScreen.gameObject.activeSelf);
        Assert.Empty(Output());
    }
}
