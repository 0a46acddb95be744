// Stand-in for the AppLovin SDK (class AppLovin, no namespace). No ads are fetched or shown: each call
// prints one line naming the network, the call and its ids. The interstitial is ready after
// PreloadInterstitial and used up by ShowInterstitial.
using System;

public static class AppLovin
{
    static bool ready;

    public static void SetSdkKey(string key) => Console.WriteLine("AppLovin: SetSdkKey " + key);
    public static void InitializeSdk() => Console.WriteLine("AppLovin: InitializeSdk");

    public static void PreloadInterstitial()
    {
        ready = true;
        Console.WriteLine("AppLovin: PreloadInterstitial");
    }

    public static bool IsPreloadedInterstitialVideo() => ready;

    public static void ShowInterstitial()
    {
        Console.WriteLine("AppLovin: ShowInterstitial " + (ready ? "shown" : "nothing ready"));
        ready = false;
    }
}
