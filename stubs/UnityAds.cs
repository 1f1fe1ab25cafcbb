// Stand-in for the Unity Ads SDK (an ad service, not rebuilt): ready once initialised, and every
// shown ad prints a line and plays to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("UnityAds: initialised " + gameId);
        }

        public static bool IsReady() => initialized;

        public static bool IsReady(string placementId) => initialized;

        public static void Show() => Console.WriteLine("UnityAds: shown");

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("UnityAds: shown " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
