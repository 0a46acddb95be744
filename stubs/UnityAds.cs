// Stand-in for Unity Ads (UnityEngine.Advertisements). No ads are fetched or shown: each call prints
// one line naming the network, the call and its ids. An ad is ready after Initialize and used up by Show.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;

        public static void Initialize(string gameId)
        {
            ready = true;
            Console.WriteLine("Unity Ads: Initialize " + gameId);
        }

        public static bool IsReady() => ready;

        public static void Show()
        {
            Console.WriteLine("Unity Ads: Show " + (ready ? "shown" : "nothing ready"));
            ready = false;
        }
    }
}
