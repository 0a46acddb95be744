// Stand-in for the Heyzap SDK (namespace Heyzap). No ads are fetched or shown: each call prints one
// line naming the network, the call and its ids. The interstitial is ready after Fetch and used up by
// Show; nothing fetches a video, so it is never available.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int flags) => Console.WriteLine($"Heyzap: Start {publisherId} {flags}");
    }

    public static class HZInterstitialAd
    {
        static bool ready;

        public static void Fetch()
        {
            ready = true;
            Console.WriteLine("Heyzap: HZInterstitialAd.Fetch");
        }

        public static bool IsAvailable() => ready;

        public static void Show()
        {
            Console.WriteLine("Heyzap: HZInterstitialAd.Show " + (ready ? "shown" : "nothing ready"));
            ready = false;
        }
    }

    public static class HZVideoAd
    {
        public static bool IsAvailable() => false;
        public static void Show() => Console.WriteLine("Heyzap: HZVideoAd.Show nothing ready");
    }
}
