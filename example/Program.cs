// The part Unity plays in a game: builds what a scene would hold, plays frames, and calls the
// scripts as a game and its UI's OnClick would. RemoveAds stays unset.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example scene and a short run of it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        AdsNetwork.IncentiveAdReward += () => Console.WriteLine("Game: reward granted");
        new GameObject("Ads").AddComponent<AdsNetwork>();
        BannerPromotion banner = Banner();
        IconPromotion icons = Icons();
        FullScreenPromotion fullScreen = FullScreen();
        PlayerLoop.Run(0.5f);
        Print(banner, icons);

        AdsNetwork.ShowAdmobBanner();
        AdsNetwork.HideAdmobBanner();
        AdsNetwork.DestroyAdmobBanner();
        AdsNetwork.RemoveStartappBanner();
        foreach (string priority in new[] { "admob", "unity", "chartboost", "adcolony", "startapp" })
        {
            Console.WriteLine("Game: interstitial, priority " + priority);
            AdsNetwork.ShowNonIncentiveAd(priority, true, true, true, true, true);
        }
        Console.WriteLine("Game: rewarded video, priority chartboost, then unity");
        AdsNetwork.ShowIncentiveAd("chartboost");
        AdsNetwork.ShowIncentiveAd("unity");

        PlayerLoop.Run(5.5f);
        Print(banner, icons);
        foreach (int child in new[] { 7, 6, 6, 5 })
        {
            Console.WriteLine("Game: banner " + ButtonAt(banner, child).name + " clicked");
            banner.OnButtonClick(ButtonAt(banner, child));
            Print(banner, icons);
        }
        Console.WriteLine("Game: icon 1 clicked");
        icons.OnButtonClick(ButtonAt(icons, 1));
        fullScreen.OnButtonClick(ButtonAt(fullScreen, 1));
        Console.WriteLine("Game: full-screen panel active after TryLater: " + fullScreen.gameObject.activeSelf);
        fullScreen.gameObject.SetActive(true);
        fullScreen.OnButtonClick(ButtonAt(fullScreen, 0));
        Console.WriteLine("Game: full-screen panel active after DownloadNow: " + fullScreen.gameObject.activeSelf);
    }

    /// <summary>
    /// The banner panel: an Image, children 0 to 4 each holding one indicator, child 5 TryNow,
    /// 6 LeftArrow and 7 RightArrow.
    /// </summary>
    public static BannerPromotion Banner()
    {
        GameObject panel = new GameObject("BannerPromotion");
        panel.AddComponent<Image>();
        for (int i = 0; i < 5; i++)
        {
            Child(Child(panel, "Indicator" + (i + 1)), "Lit");
        }
        foreach (string name in new[] { "TryNow", "LeftArrow", "RightArrow" })
        {
            Child(panel, name).AddComponent<Button>();
        }
        return panel.AddComponent<BannerPromotion>();
    }

    /// <summary>
    /// The icon panel: a title at child 0, then children 1 to 5 each with an Image and a Button.
    /// </summary>
    public static IconPromotion Icons()
    {
        GameObject panel = new GameObject("IconPromotion");
        Child(panel, "Title");
        for (int i = 1; i <= 5; i++)
        {
            GameObject icon = Child(panel, "Icon" + i);
            icon.AddComponent<Image>();
            icon.AddComponent<Button>();
        }
        return panel.AddComponent<IconPromotion>();
    }

    /// <summary>
    /// The full-screen panel: child 0 DownloadNow, child 1 TryLater.
    /// </summary>
    public static FullScreenPromotion FullScreen()
    {
        GameObject panel = new GameObject("FullScreenPromotion");
        Child(panel, "DownloadNow").AddComponent<Button>();
        Child(panel, "TryLater").AddComponent<Button>();
        return panel.AddComponent<FullScreenPromotion>();
    }

    /// <summary>
    /// The Button of a panel's child, as the UI hands it to OnButtonClick.
    /// </summary>
    public static Button ButtonAt(Component panel, int child) => panel.transform.GetChild(child).GetComponent<Button>();

    /// <summary>
    /// The banner's sprite and lit indicator, and the icons' sprites.
    /// </summary>
    public static string Seen(Component panel) => panel is BannerPromotion
        ? panel.GetComponent<Image>().sprite.name + " lit " + Enumerable.Range(0, 5).Single(i => panel.transform.GetChild(i).GetChild(0).gameObject.activeSelf)
        : string.Join(" ", Enumerable.Range(1, 5).Select(i => panel.transform.GetChild(i).GetComponent<Image>().sprite.name));

    private static void Print(BannerPromotion banner, IconPromotion icons)
    {
        Console.WriteLine("Game: banner shows " + Seen(banner) + "; icons show " + Seen(icons));
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
