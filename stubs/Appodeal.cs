// Stand-in for the Appodeal ad SDK's Unity API (AppodealAds.Unity.Api), which can't be had here. Not
// Appodeal's code: no network and no ads; the ad types given to initialize report loaded, and show
// prints which type it shows.
using System;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 128;

        static int loaded;

        public static void initialize(string appKey, int adTypes) => loaded = adTypes;

        public static bool isLoaded(int adTypes) => adTypes != 0 && (loaded & adTypes) == adTypes;

        public static void show(int adTypes) =>
            Console.WriteLine("[ad] " + (adTypes == INTERSTITIAL ? "interstitial" : adTypes == REWARDED_VIDEO ? "rewarded video" : "ad type " + adTypes));
    }
}
