// Stand-in for the AdMob plugin (namespace admob). No ads are fetched or drawn: each call prints one
// line naming the network, the call and its ids. The interstitial is ready after loadInterstitial and
// used up by showInterstitial; banner and native slots are kept by name.
using System;
using System.Collections.Generic;

namespace admob
{
    public enum AdPosition { TOP_LEFT, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_RIGHT, BOTTOM_CENTER }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public override string ToString() => width + "x" + height;
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        readonly Dictionary<string, string> slots = new Dictionary<string, string>();
        bool interstitialReady;

        public static Admob Instance() => instance;

        static void Say(string line) => Console.WriteLine("AdMob: " + line);

        public void setTesting(bool testing) => Say("setTesting " + testing);
        public void initAdmob(string bannerId, string interstitialId) => Say($"initAdmob {bannerId} {interstitialId}");
        public void loadRewardedVideo(string id) => Say("loadRewardedVideo " + id);

        public void loadInterstitial()
        {
            interstitialReady = true;
            Say("loadInterstitial");
        }

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            Say("showInterstitial " + (interstitialReady ? "shown" : "nothing ready"));
            interstitialReady = false;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) => Show(name, $"banner {size} {position} {marginY}");

        public void showNativeBannerRelative(AdSize size, AdPosition position, int marginY, string adId, string name) => Show(name, $"native {adId} {size} {position} {marginY}");

        void Show(string name, string slot)
        {
            Say($"show {name}: {slot}" + (slots.ContainsKey(name) ? " (replaces the one shown)" : ""));
            slots[name] = slot;
        }

        public void removeNativeBanner(string name) => Say($"removeNativeBanner {name}: " + (slots.Remove(name) ? "removed" : "none shown"));
    }
}
