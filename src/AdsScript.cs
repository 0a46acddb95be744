/*
 * Initializes the same five ad networks with a second set of ids and a bottom-center AdMob banner
 * on Start, then exposes one public method per network that shows a full-screen ad. The AdMob,
 * StartApp and AppLovin methods request the next ad right after showing, so a later call has one
 * loading.
 */
using System.Collections; using admob; using UnityEngine;  using global::StartApp; using global::Heyzap;  using UnityEngine.SceneManagement;  using UnityEngine.Advertisements; public class AdsScript : MonoBehaviour {     void Start()
    {
        Admob admob = Admob.Instance();
        admob.initAdmob("YOUR_ADMOB_BANNER_ID_ALT", "YOUR_ADMOB_INTERSTITIAL_ID_ALT");
        admob.showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
        admob.loadInterstitial();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID_ALT");
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID_ALT", HeyzapAds.FLAG_NO_OPTIONS); // Replace with your publisher id    
        HZInterstitialAd.Fetch();
        StartAppWrapper.init();
        StartAppWrapper.loadAd(); // load an interstitial ad    
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY_ALT"); 
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial(); 
	}
	void Update () {
		
	}
    public void AdmobInter()
    {
        // Show comes before load; the load here prepares the ad for the following AdmobInter call.
        Admob.Instance().showInterstitial();
        Admob.Instance().loadInterstitial();
    }
    public void Unity()
    {
        Advertisement.Show();
    }
    public void Heyzap()
    {
        HZInterstitialAd.Show();
    }
    public void StartApp()
    {
        StartAppWrapper.showAd();
        StartAppWrapper.loadAd();  
    }

    public void Applovin()
    {
        AppLovin.ShowInterstitial();
        AppLovin.PreloadInterstitial();

    }
} 
