// Stand-in for the Heyzap ads SDK: no ad network here. Fetches are recorded; no ad is ever put on screen by the
// stand-in itself.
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
        public static void Fetch() { Engine.Report("Heyzap: interstitial fetched"); }
    }

    public static class HZIncentivizedAd
    {
        public static void Fetch() { Engine.Report("Heyzap: rewarded video fetched"); }
    }
}
