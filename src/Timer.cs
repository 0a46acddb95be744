/*
 * Runs a per-level countdown shown as mm:ss and brings up the level-failed screen and an ad when
 * it runs out. Start resets the static stop flag and time scale and starts TimeFunction, which
 * waits a quarter second, picks a starting count from MenuManager.levelNumber, then ticks once per
 * second. When the count reaches zero it sets the static GameOverChecker to 1; Update notices
 * that, starts LevelFailed once and clears the flag. While GameOverChecker is 2, Update pins the
 * counter at -1 so the loop ends without a failure.
 */
using System.Collections; using UnityEngine; using UnityEngine.UI; using Heyzap; using UnityEngine.Advertisements; public class Timer : MonoBehaviour {     public GameObject gameOverPanel, gamePlayPanel;     public AudioSource timeEndAudio;     public Text Timetxt;     [HideInInspector]     public static bool stop;     int TimeCounter;     int LoopCounter;     void Start ()     {         stop = false;
        Time.timeScale = 1;
        StartCoroutine(TimeFunction());
    }     IEnumerator TimeFunction()     {
        // The level number is read only after this quarter-second wait, not at Start.
        yield return new WaitForSeconds(0.25f);
        // Starting seconds per level, for example level 7 starts at 210, shown as 03:30. A level
        // outside 1 to 20 leaves TimeCounter at its prior value, 0 on a fresh component.
        if (MenuManager.levelNumber == 1)
        {
            TimeCounter = 90;
        }
        if (MenuManager.levelNumber == 2)
        {
            TimeCounter = 100;
        }
        if (MenuManager.levelNumber == 3)
        {
            TimeCounter = 150;
        }
        if (MenuManager.levelNumber == 4)
        {
            TimeCounter = 150;
        }
        if (MenuManager.levelNumber == 5)
        {
            TimeCounter = 150;
        }
        if (MenuManager.levelNumber == 6)
        {
            TimeCounter = 150;
        }
        if (MenuManager.levelNumber == 7)
        {
            TimeCounter = 210;
        }
        if (MenuManager.levelNumber == 8)
        {
            TimeCounter = 240;
        }
        if (MenuManager.levelNumber == 9)
        {
            TimeCounter = 240;
        }
        if (MenuManager.levelNumber == 10)
        {
            TimeCounter = 270;
        }
        if (MenuManager.levelNumber == 11)
        {
            TimeCounter = 100;
        }
        if (MenuManager.levelNumber == 12)
        {
            TimeCounter = 120;
        }
        if (MenuManager.levelNumber == 13)
        {
            TimeCounter = 150;
        }
        if (MenuManager.levelNumber == 14)
        {
            TimeCounter = 180;
        }
        if (MenuManager.levelNumber == 15)
        {
            TimeCounter = 210;
        }
        if (MenuManager.levelNumber == 16)
        {
            TimeCounter = 210;
        }
        if (MenuManager.levelNumber == 17)
        {
            TimeCounter = 240;
        }
        if (MenuManager.levelNumber == 18)
        {
            TimeCounter = 270;
        }
        if (MenuManager.levelNumber == 19)
        {
            TimeCounter = 330;
        }
        if (MenuManager.levelNumber == 20)
        {
            TimeCounter = 330;
        }
        // stop is checked only once here, before the loop; setting it later does not halt a
        // running countdown. Level 0 shows no timer at all.
        if (stop==false && MenuManager.levelNumber!=0) {
            while (TimeCounter >= 0)             {
                int minutes = Mathf.FloorToInt(TimeCounter / 60F);
                // Example: 95 gives minutes 1 and seconds 95 - 60 = 35, displayed 01:35.
                int seconds = Mathf.FloorToInt(TimeCounter - minutes * 60);
                Timetxt.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                // The warning clip plays on each of the last ten ticks, 9 down to 0.
                if (TimeCounter<10)
                {
                    timeEndAudio.Play();
                }
                yield return new WaitForSeconds(1f);
                // Zero is checked after the one-second wait, so 00:00 stays on screen a full
                // second before failure is flagged.
                if (TimeCounter==0)
                {
                    GameOverChecker = 1;
                }
                else if(TimeCounter<0)
                {
                    
                }
                TimeCounter--;
            }
        }

    }     public static int GameOverChecker = 0;     void Update()
    {
        if (MenuManager.levelNumber != 0)
        {
            if (GameOverChecker == 1)
            {
                StartCoroutine(LevelFailed());
                // Cleared right after starting the coroutine so Update does not start LevelFailed
                // again on the next frame.
                GameOverChecker = 0;
            }
            else if (GameOverChecker == 2)
            {
                TimeCounter = -1;
            }
        }
    } 
    IEnumerator LevelFailed()
    {
        gameOverPanel.SetActive(true);
        gamePlayPanel.SetActive(false);
        AudioListener.volume = 0f;
        yield return new WaitForSeconds(1f);
        // Slows the game to a tenth of normal speed behind the game-over panel.
        Time.timeScale = 0.1f;
        // Ads are tried in order Heyzap interstitial, Heyzap video, Unity Ads; AppLovin is the
        // last choice, shown without a readiness check and then preloaded for next time.
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }
        else if(Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
        }
    }
} 
