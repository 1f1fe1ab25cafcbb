// Stand-in for the Chartboost SDK (an ad service, not rebuilt): an ad is there once cached for its
// location and is used up when shown; each call prints a line.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

        /// <summary>
        /// Raised with the location and the reward when a rewarded video has been watched.
        /// </summary>
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location)
        {
            interstitials.Add(location);
            Console.WriteLine("Chartboost: interstitial cached at " + location);
        }

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            interstitials.Remove(location);
            Console.WriteLine("Chartboost: interstitial shown at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            rewardedVideos.Add(location);
            Console.WriteLine("Chartboost: rewarded video cached at " + location);
        }

        public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

        public static void showRewardedVideo(CBLocation location)
        {
            rewardedVideos.Remove(location);
            Console.WriteLine("Chartboost: rewarded video shown at " + location);
            didCompleteRewardedVideo?.Invoke(location, 1);
        }
    }
}
