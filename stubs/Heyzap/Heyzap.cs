// Stand-in for the Heyzap ad service (an ad network, not rebuilt): no network; fetched ads are available at once,
// interstitials always are, and showing an ad only logs it and tells the listener.
using UnityEngine;

namespace Heyzap
{
    public static class HZBannerAd
    {
        public static void Destroy() { }
    }

    public static class HZVideoAd
    {
        // Nothing asks whether a video ad is there, so fetching one keeps nothing.
        public static void Fetch() { }
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable() { return true; }
        public static void Show() { Debug.Log("Ad shown: interstitial"); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool available;
        static int unheard;

        public static void Fetch()
        {
            available = true;
            unheard++;
            Tell();
        }

        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            Debug.Log("Ad shown: incentivized");
            available = false;
            if (listener == null) return;
            listener("show", null);
            listener("incentivized_result_complete", null);
            listener("hide", null);
        }

        public static void SetDisplayListener(AdDisplayListener l)
        {
            listener = l;
            Tell();
        }

        // Each fetched ad is announced once, as soon as a listener is there to hear it.
        static void Tell()
        {
            for (; listener != null && unheard > 0; unheard--)
            {
                listener("available", null);
            }
        }
    }
}
