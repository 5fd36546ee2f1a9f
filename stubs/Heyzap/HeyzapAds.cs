// Stand-in for the Heyzap ads SDK: no ad network here. Fetches are recorded and always come back with an ad ready;
// no ad is ever put on screen by the stand-in itself.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static bool AdOnScreen;

        // Android's back key closes an ad on screen; true when it did.
        public static bool OnBackPressed()
        {
            var Closed = AdOnScreen;
            AdOnScreen = false;
            return Closed;
        }
    }

    public static class HZInterstitialAd
    {
        public static bool Fetched;
        public static void Fetch() { Fetched = true; Engine.Report("Heyzap: interstitial fetched"); }
    }

    public static class HZIncentivizedAd
    {
        public static bool Fetched;
        public static void Fetch() { Fetched = true; Engine.Report("Heyzap: rewarded video fetched"); }
    }
}
