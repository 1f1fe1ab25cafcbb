// Stand-in for the AdMob SDK (an ad service, not rebuilt): each load and shown ad prints a line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine("AdMob: banner loaded " + adUnitId);

        public void Show() => Console.WriteLine("AdMob: banner shown");

        public void Hide() => Console.WriteLine("AdMob: banner hidden");

        public void Destroy() => Console.WriteLine("AdMob: banner destroyed");
    }

    /// <summary>
    /// Loaded by LoadAd and used up by Show, which then raises OnAdClosed as the player closing it
    /// would.
    /// </summary>
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("AdMob: interstitial loaded " + adUnitId);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("AdMob: interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => Console.WriteLine("AdMob: interstitial destroyed");
    }
}
