/*
 * Checks which ad network shows what by reading the lines the ad SDK calls print to the console.
 * Each test loads a scene or starts a level, runs frames or seconds through Engine, and empties
 * the captured output with Printed. It then sends a button or trigger name through Program.Do and
 * compares only what was printed after that. The fallback theory first shows an ad on the network
 * that a crash or pause would normally use, so the step's own request has to land on the next
 * network.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The ad slot buttons, the ad test panel, and the order in which a crash, a pause and a level complete fall back to the next network.</summary>
public class AdTest : GameTest
{
    [Fact]
    public void SlotButtonsShowTheirSlotsAndFunc6RemovesTheNatives()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame(Engine.Step);
        // Throws away what loading the menu printed, so the assertion below sees only func1's
        // output.
        Printed();
        Program.Do("func1");
        // Replace drops carriage returns so the exact comparison holds under either line ending.
        Assert.Equal("AdMob: show defaultBanner: banner 320x50 TOP_LEFT 0 (replaces the one shown)\n", Printed().Replace("\r", ""));
        Program.Do("func2");
        Program.Do("func3");
        Program.Do("func4");
        string natives = Printed();
        // func5 must print exactly the text that func2 to func4 printed together, so one call
        // shows all three native slots checked below.
        Program.Do("func5");
        Assert.Equal(natives, Printed());
        Assert.Contains("show Native1: native YOUR_ADMOB_NATIVE_ID_1 280x80 TOP_RIGHT", natives);
        Assert.Contains("show Native2: native YOUR_ADMOB_NATIVE_ID_2 280x250 BOTTOM_LEFT", natives);
        Assert.Contains("show Native3: native YOUR_ADMOB_NATIVE_ID_3 280x250 BOTTOM_RIGHT", natives);
        // func6 removes the three natives in the order 1, 2, 3 and prints nothing else.
        Program.Do("func6");
        Assert.Equal("AdMob: removeNativeBanner Native1: removed\nAdMob: removeNativeBanner Native2: removed\nAdMob: removeNativeBanner Native3: removed\n", Printed().Replace("\r", ""));
    }

    [Fact]
    public void AdTestPanelStartsTheAltIdsAndShowsEachNetwork()
    {
        Scenes.Register();
        Application.LoadLevel(2);
        Engine.Frame(Engine.Step);
        // Keeps the whole startup output of scene 2, which must start every network with its _ALT
        // id.
        string started = Printed();
        Assert.Contains("AdMob: initAdmob YOUR_ADMOB_BANNER_ID_ALT YOUR_ADMOB_INTERSTITIAL_ID_ALT", started);
        Assert.Contains("AdMob: show defaultBanner: banner 320x50 BOTTOM_CENTER 0", started);
        Assert.Contains("Unity Ads: Initialize YOUR_UNITY_ADS_GAME_ID_ALT", started);
        Assert.Contains("Heyzap: Start YOUR_HEYZAP_PUBLISHER_ID_ALT 0", started);
        Assert.Contains("AppLovin: SetSdkKey YOUR_APPLOVIN_SDK_KEY_ALT", started);
        // Each press is checked against the entry at the same index. AdMob, StartApp and AppLovin
        // print a reload after they show, while Unity and Heyzap print only the show.
        string[] presses = { "AdmobInter", "Unity", "Heyzap", "StartApp", "Applovin" };
        string[] shown = {
            "AdMob: showInterstitial shown\nAdMob: loadInterstitial\n", "Unity Ads: Show shown\n", "Heyzap: HZInterstitialAd.Show shown\n",
            "StartApp: showAd shown\nStartApp: loadAd\n", "AppLovin: ShowInterstitial shown\nAppLovin: PreloadInterstitial\n" };
        for (int i = 0; i < presses.Length; i++)
        {
            Program.Do(presses[i]);
            Assert.Equal(shown[i], Printed().Replace("\r", ""));
        }
    }

    [Theory]
    [InlineData("Hazard", 2.1, "Unity Ads: Show shown")]
    [InlineData("Pause", 0.6, "AppLovin: ShowInterstitial shown")]
    [InlineData("Final", 3.6, "AppLovin: ShowInterstitial shown")]
    public void WhenTheFirstNetworkHasNothingReadyTheNextShows(string step, double seconds, string expected)
    {
        Play(1, 3);
        // LevelTest shows a crash going to Heyzap and a pause or level complete going to Unity
        // Ads, so that network is used up first here.
        if (step == "Hazard") HZInterstitialAd.Show();
        else Advertisement.Show();
        Printed();
        Program.Do(step);
        // Each time covers the delay from the step to its ad measured in LevelTest and
        // PassengerTest: Hazard 1.4 + 0.2 + 0.5 = 2.1, Pause 0.4 + 0.2 = 0.6, and Final 1 + 1.9 +
        // 0.2 + 0.5 = 3.6.
        Engine.Run(seconds);
        string printed = Printed();
        Assert.Contains(expected, printed);
        // Exactly one printed line may contain " shown", so the fallback must stop at the first
        // network that shows.
        Assert.Single(printed.Split('\n'), line => line.Contains(" shown"));
    }
}
