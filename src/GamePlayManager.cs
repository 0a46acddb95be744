/*
 * Builds the gameplay scene from static menu choices and handles the level's end and UI buttons.
 * Awake initializes the ad SDKs. Start then hides every level root, picks the skybox and
 * environment from MenuManager.levelNumber, turns on the selected bus and one level, and moves the
 * player and camera to that level's transform. A Player entering this object's trigger runs
 * LevelFail. Restart reloads the current scene. Next and Home reset the Timer statics and set
 * MenuManager flags before loading scene 0.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{

    public GameObject gameObj;
    public GameObject player, gameplayPanel, failPanel, city, offRoad, mainCamera;
    public GameObject[] levels, buses;
    public Material skyboxOffroad, skyboxCity;
    public AudioSource gamePlayMusic;
    int soundToggleCount = 1;

    private void Awake()
    {
        gameObj.SetActive(true);
        // Ad setup is in Awake because Unity runs Awake before Start, so Start's AdMob
        // interstitial request follows initialization.
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID",
    "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadRewardedVideo("YOUR_ADMOB_REWARDED_VIDEO_ID");
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZInterstitialAd.Fetch();
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();


    }

    void Start()
    {
        admob.Admob.Instance().loadInterstitial();

        // Time.timeScale and AudioListener.volume are global and persist across scene loads. Pause
        // and LevelFail set them to zero, and Restart reloads without restoring them, so they are
        // reset here.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }


        // Levels 1 to 9 show only the city. Levels 10 and 20 show both areas under the city
        // skybox. Levels 11 to 19 and above 20 show only off-road.
        if (MenuManager.levelNumber <= 9)
        {
            RenderSettings.skybox = skyboxCity;
            city.SetActive(true);
            offRoad.SetActive(false);
        }
        else if (MenuManager.levelNumber == 10 || MenuManager.levelNumber == 20)
        {
            RenderSettings.skybox = skyboxCity;
            city.SetActive(true);
            offRoad.SetActive(true);
        }
        else
        {
            RenderSettings.skybox = skyboxOffroad;
            city.SetActive(false);
            offRoad.SetActive(true);
        }

        // Each branch activates buses[carSelected]. A value outside 0 to 5 activates no bus.
        if (MenuManager.carSelected == 0)
        { buses[MenuManager.carSelected].SetActive(true); }

        else if (MenuManager.carSelected == 1)
        { buses[MenuManager.carSelected].SetActive(true); }
        else if (MenuManager.carSelected == 2)
        { buses[MenuManager.carSelected].SetActive(true); }
        else if (MenuManager.carSelected == 3)
        {
            buses[MenuManager.carSelected].SetActive(true);
        }

        else if (MenuManager.carSelected == 4)
        {
            buses[MenuManager.carSelected].SetActive(true);
        }
        else if (MenuManager.carSelected == 5)
        {
            buses[MenuManager.carSelected].SetActive(true);
        }

        // levelNumber is 1-based, so level 10 enables levels[9].
        levels[MenuManager.levelNumber - 1].SetActive(true);
        // The lookup runs after the activations because FindGameObjectWithTag returns only active
        // objects.
        player = GameObject.FindGameObjectWithTag("Player");
        player.transform.position = levels[MenuManager.levelNumber - 1].transform.position;
        player.transform.rotation = levels[MenuManager.levelNumber - 1].transform.rotation;
        mainCamera.transform.position = levels[MenuManager.levelNumber - 1].transform.position;
        mainCamera.transform.rotation = levels[MenuManager.levelNumber - 1].transform.rotation;

    }

    void Update()
    {

    }
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            StartCoroutine(LevelFail());
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time. The player is frozen by making its rigidbody kinematic
    /// and disabling its box collider. Ads are then tried in this order: Heyzap interstitial,
    /// Heyzap video, Unity Ads, and finally AppLovin.
    /// </summary>
    IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(1.5f);
        gameplayPanel.SetActive(false);
        failPanel.SetActive(true);
        AudioListener.volume = 0;
        player.GetComponent<Rigidbody>().isKinematic = true;
        player.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(.5f);

        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
        }
        else if (Heyzap.HZVideoAd.IsAvailable())
        {
            Heyzap.HZVideoAd.Show();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            // AppLovin is shown without an availability check, and the next interstitial is
            // preloaded right after.
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
        }







    }

    public void Pause()
    {
        // Invoke finds the method by its name string, so renaming PauseAds stops the delayed call
        // without a compile error.
        Invoke("PauseAds", .5f);
    }

    /// <summary>
    /// The ad order here differs from LevelFail: Unity Ads, then AppLovin only if one is preloaded,
    /// then Heyzap. If none is ready, the game stays paused until Resume.
    /// </summary>
    void PauseAds()
    {
        AudioListener.volume = 0;
        Time.timeScale = 0;
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (AppLovin.IsPreloadedInterstitialVideo())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
        }
        else if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
        }
        else if (Heyzap.HZVideoAd.IsAvailable())
        {
            Heyzap.HZVideoAd.Show();
        }




    }

    public void Resume()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1;
    }
    public void Restart()
    {
        // The Timer statics survive the scene reload, so they are cleared first.
        Timer.stop = false;
        Timer.GameOverChecker = 0;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Next()
    {
        Timer.stop = false;
        Timer.GameOverChecker = 0;
        // Level 10 sets nextCity and level 11 sets next. Both paths then load scene 0.
        if (MenuManager.levelNumber <= 10)
        {
            MenuManager.nextCity = true;
            MenuManager.next = false;
        }
        else
        {
            MenuManager.nextCity = false;
            MenuManager.next = true;
        }


        StartCoroutine(LoadLevel());

    }
    public void Home()
    {
        Timer.stop = false;
        Timer.GameOverChecker = 0;
        MenuManager.nextCity = false;
        MenuManager.next = false;
        StartCoroutine(LoadLevel());
    }
    /// <summary>
    /// timeScale must be 1 before the waits, or WaitForSeconds would never finish while the game is
    /// paused.
    /// </summary>
    IEnumerator LoadLevel()
    {


        Time.timeScale = 1;
        yield return new WaitForSeconds(1f);


        admob.Admob.Instance().loadInterstitial();
        admob.Admob.Instance().showInterstitial();

        yield return new WaitForSeconds(1f);
        Application.LoadLevel(0);



    }

    public void OpenURL(string URL)
    {
        Application.OpenURL(URL);
    }
    /// <summary>
    /// PassengersController.sound is kept in step with the music state.
    /// </summary>
    public void changeSound()
    {
        // soundToggleCount starts at 1, so the first call plays the music (1, odd) and the second
        // stops it (2, even).
        if (soundToggleCount % 2 == 0)
        { gamePlayMusic.Stop(); PassengersController.sound = false; soundToggleCount += 1; }
        else
        { gamePlayMusic.Play(); PassengersController.sound = true; soundToggleCount += 1; }

    }
}
