/*
 * Checks what starting level 1 prints for a player who has not paid to remove ads, and that a
 * player who has paid gets no ad output at all.
 */
using UnityEngine;
using Xunit;

public class LaunchAdsTest : GameTest
{
    [Fact]
    public void UnpaidShowsBannerNativesAndInterstitialPaidStartsNothing()
    {
        // GameTest has set ADSUNLOCK to 0, so this start runs the unpaid path.
        Scenes.Start(1, 0);
        string unpaid = Printed();
        Assert.Contains("AdMob: setTesting True", unpaid);
        Assert.Contains("AdMob: show defaultBanner: banner 320x50 TOP_LEFT 0", unpaid);
        Assert.Contains("AdMob: show Native1: native YOUR_ADMOB_NATIVE_ID_1 280x80 TOP_RIGHT 0", unpaid);
        Assert.Contains("AdMob: show Native2: native YOUR_ADMOB_NATIVE_ID_2 280x250 BOTTOM_LEFT 0", unpaid);
        Assert.Contains("AdMob: show Native3: native YOUR_ADMOB_NATIVE_ID_3 280x250 BOTTOM_RIGHT 0", unpaid);
        foreach (string start in new[] { "Unity Ads: Initialize", "Heyzap: Start", "StartApp: init", "AppLovin: InitializeSdk" })
            Assert.Contains(start, unpaid);
        // The interstitial must be the last thing printed, after the banner, the natives and every
        // SDK start.
        Assert.EndsWith("AdMob: showInterstitial shown\n", unpaid.Replace("\r", ""));

        PlayerPrefs.SetInt("ADSUNLOCK", 1);
        Application.LoadLevel(0);
        Engine.Frame(Engine.Step);
        // With ADSUNLOCK at 1, loading scene 0 and running a frame must print nothing, so no SDK
        // is started and no ad is shown.
        Assert.Equal("", Printed());
    }
}
