// Stand-in for the StartApp SDK (namespace StartApp). No ads are fetched or shown: each call prints one
// line naming the network and the call. The interstitial is ready after loadAd and used up by showAd;
// a splash needs no load.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool ready;

        public static void init() => Console.WriteLine("StartApp: init");

        public static void loadAd()
        {
            ready = true;
            Console.WriteLine("StartApp: loadAd");
        }

        public static void showAd()
        {
            Console.WriteLine("StartApp: showAd " + (ready ? "shown" : "nothing ready"));
            ready = false;
        }

        public static void showSplash() => Console.WriteLine("StartApp: showSplash shown");
    }
}
