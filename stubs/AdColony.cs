// Stand-in for the AdColony SDK (an ad service, not rebuilt): configured zones stay available,
// and a shown video prints a line and finishes.
using System;
using System.Collections.Generic;

public static class AdColony
{
    private static readonly HashSet<string> zones = new HashSet<string>();

    public static Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.UnionWith(zoneIds);
        Console.WriteLine("AdColony: configured " + appId);
    }

    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);

    public static void ShowVideoAd(string zoneId)
    {
        Console.WriteLine("AdColony: video shown " + zoneId);
        OnVideoFinished?.Invoke(true);
    }
}
