/*
 * Sets up several ad networks when the object wakes and lets other code redraw or hide AdMob
 * banners afterward. Awake restores normal time scale, then, only while the ADSUNLOCK preference
 * reads 0 (also the result when the key was never saved), initializes AdMob in testing mode, Unity
 * Ads, Heyzap, StartApp and AppLovin, places one AdMob banner and three native banners, and tries
 * an interstitial. The public methods reuse the same sizes, corners and the tags Native1 to
 * Native3, so they redraw or remove exactly the ads Awake placed.
 */
using System.Collections; using admob; using UnityEngine;  using global::StartApp; using global::Heyzap;  using UnityEngine.SceneManagement;  using UnityEngine.Advertisements; public class AdInitialization : MonoBehaviour  {     void Awake() {         Time.timeScale = 1;
        if (PlayerPrefs.GetInt("ADSUNLOCK")==0)
        {
            Admob admob = Admob.Instance();
            admob.setTesting(true);
            admob.initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
            admob.loadInterstitial();
            admob.showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
            // Each native banner gets its own tag; func2 to func6 refer to these same tags, so
            // renaming one here breaks later redraws and removal.
            admob.showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_ID_1", "Native1");
            admob.showNativeBannerRelative(new AdSize(280, 250), AdPosition.BOTTOM_LEFT, 0, "YOUR_ADMOB_NATIVE_ID_2", "Native2");
            admob.showNativeBannerRelative(new AdSize(280, 250), AdPosition.BOTTOM_RIGHT, 0, "YOUR_ADMOB_NATIVE_ID_3", "Native3");
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS); // Replace with your publisher id  
            HZInterstitialAd.Fetch();
            StartAppWrapper.init();
            StartAppWrapper.loadAd(); // load an interstitial ad  
            AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY"); 
            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
            // Runs in the same Awake right after loadInterstitial, so the readiness check in
            // ShowInterstitial sees whatever state that load has reached by then.
            ShowInterstitial();
        }
	}
    void ShowNextLevel()
    {
    }
    void ShowInterstitial()
    {
        // When the AdMob interstitial is not ready, a StartApp splash is shown instead, so one
        // full-screen ad is attempted either way.
        if (Admob.Instance().isInterstitialReady())
        {

            Admob.Instance().showInterstitial();
        }
        else
        {
            StartAppWrapper.showSplash();
        }
    }

    public void func1()
    {
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
    }
    public void func2()
    {
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_ID_1", "Native1");
    }
    public void func3()
    {
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 250), AdPosition.BOTTOM_LEFT, 0, "YOUR_ADMOB_NATIVE_ID_2", "Native2");
    }
    public void func4()
    {
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 250), AdPosition.BOTTOM_RIGHT, 0, "YOUR_ADMOB_NATIVE_ID_3", "Native3");
    }
    public void func5()
    {
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_ID_1", "Native1");
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 250), AdPosition.BOTTOM_LEFT, 0, "YOUR_ADMOB_NATIVE_ID_2", "Native2");
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 250), AdPosition.BOTTOM_RIGHT, 0, "YOUR_ADMOB_NATIVE_ID_3", "Native3");
    }
    public void func6()
    {
        // Removes by tag only the three native banners; the top-left banner tagged defaultBanner
        // stays on screen.
        Admob.Instance().removeNativeBanner("Native1");
        Admob.Instance().removeNativeBanner("Native2");
        Admob.Instance().removeNativeBanner("Native3");
    }
} 
