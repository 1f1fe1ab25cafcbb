// Stand-in for the StartApp SDK (an ad service, not rebuilt): every load, shown ad, banner action
// and splash prints a line, and a load always succeeds.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public interface AdEventListener
        {
            void onReceiveAd();

            void onFailedToReceiveAd();
        }

        public enum BannerType
        {
            AUTOMATIC
        }

        public enum BannerPosition
        {
            TOP,
            BOTTOM
        }

        public static void init() => Console.WriteLine("StartApp: initialised");

        public static void loadAd(AdEventListener listener)
        {
            Console.WriteLine("StartApp: interstitial loaded");
            listener.onReceiveAd();
        }

        public static void showAd() => Console.WriteLine("StartApp: interstitial shown");

        public static void showSplash() => Console.WriteLine("StartApp: splash shown");

        public static void addBanner(BannerType type, BannerPosition position) => Console.WriteLine("StartApp: banner added " + type + " " + position);

        public static void removeBanner() => Console.WriteLine("StartApp: banner removed");
    }
}
