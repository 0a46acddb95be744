/*
 * Starts levels with Scenes.Start or Play, moves time forward with Engine.Run and checks scene
 * objects, static settings and captured ad output. Most checks come in pairs around a short run,
 * which fixes when an effect happens to within a few tenths of a second. Printed is emptied just
 * before the run that should show an ad, so exactly one network's line is expected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level setup, crash, pause, music, countdown and interior view.</summary>
public class LevelTest : GameTest
{
    /// <summary>
    /// The cases cover a level with only City shown (9), one with both City and OffRoad (20), and
    /// one with only OffRoad (11).
    /// </summary>
    [Theory]
    [InlineData(9, true, false, "SkyboxCity")]
    [InlineData(20, true, true, "SkyboxCity")]
    [InlineData(11, false, true, "SkyboxOffroad")]
    public void SetupShowsTheLevelsSceneryBusAndSpawnPoint(int level, bool city, bool offRoad, string skybox)
    {
        // Volume starts at 0, so the last assertion proves that level setup sets it back to 1.
        AudioListener.volume = 0;
        Scenes.Start(level, 3);
        Engine.Run(0.1);
        Assert.Equal(city, Find("City").activeSelf);
        Assert.Equal(offRoad, Find("OffRoad").activeSelf);
        Assert.Equal(skybox, RenderSettings.skybox.name);
        // Exactly one of Level_1 to Level_20 may be active, and it must be the one for the started
        // level.
        Assert.Equal(new[] { "Level_" + level }, Enumerable.Range(1, 20).Select(i => Find("Level_" + i)).Where(o => o.activeSelf).Select(o => o.name));
        // The second argument of Scenes.Start picks the bus: Bus_3 must be the only active one of
        // Bus_0 to Bus_5.
        Assert.Equal(new[] { "Bus_3" }, Enumerable.Range(0, 6).Select(i => Find("Bus_" + i)).Where(o => o.activeSelf).Select(o => o.name));
        Assert.Equal(Find("Level_" + level).transform.position, Find("Bus_3").transform.position);
        Assert.Equal(Find("Level_" + level).transform.position, Find("MainCamera").transform.position);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void CrashShowsTheFailPanelThenOneAd()
    {
        Play(1, 3, "Hazard", 1.4);
        // The fail panel appears between 1.4 and 1.6 seconds after the crash, together with muted
        // audio and a frozen, collider-less bus.
        Assert.False(Find("FailPanel").activeSelf);
        Engine.Run(0.2);
        Assert.True(Find("FailPanel").activeSelf);
        Assert.False(Find("GameplayPanel").activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Find("Bus_0").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Find("Bus_0").GetComponent<BoxCollider>().enabled);
        Printed();
        Engine.Run(0.5);
        // Half a second after the panel, exactly one Heyzap interstitial is shown.
        Assert.Equal("Heyzap: HZInterstitialAd.Show shown\n", Printed().Replace("\r", ""));
    }

    [Fact]
    public void PauseStopsTimeAndMutesThenResumeRestores()
    {
        Play(1, 3, "Pause", 0.4);
        Assert.Equal(1, Time.timeScale);
        Printed();
        Engine.Run(0.2);
        // The pause takes effect between 0.4 and 0.6 seconds after the press, and it stops time
        // and mutes audio.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Unity Ads: Show shown\n", Printed().Replace("\r", ""));
        string stopped = TimerText();
        Engine.Run(3);
        // With time stopped, three seconds pass without the timer text changing.
        Assert.Equal(stopped, TimerText());
        Program.Do("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Engine.Run(1.1);
        // More than a second after Resume, the countdown must have moved on again.
        Assert.NotEqual(stopped, TimerText());
    }

    [Fact]
    public void MusicButtonTogglesAndOpenURLHandsTheAddressOn()
    {
        Play(1, 1);
        // Sound is set off first, so the first changeSound turns the music on and the second turns
        // it off.
        PassengersController.sound = false;
        AudioSource music = Find("GameplayMusic").GetComponent<AudioSource>();
        Program.Do("changeSound");
        Assert.True(music.isPlaying);
        Assert.True(PassengersController.sound);
        Program.Do("changeSound");
        Assert.False(music.isPlaying);
        Assert.False(PassengersController.sound);
        Printed();
        Program.Do("OpenURL:https://example.com/bus");
        // OpenURL prints the address it receives.
        Assert.Equal("OpenURL https://example.com/bus\n", Printed().Replace("\r", ""));
    }

    [Fact]
    public void CountdownRunsDownWarnsThenEndsInGameOver()
    {
        Play(1, 0.2);
        // At 0.2 seconds the timer has no text yet. By 0.3 seconds it reads 01:30, and it reads
        // 01:29 one second later.
        Assert.Null(TimerText());
        Engine.Run(0.1);
        Assert.Equal("01:30", TimerText());
        Engine.Run(1);
        Assert.Equal("01:29", TimerText());
        AudioSource warning = Find("TimeEndSound").GetComponent<AudioSource>();
        // 1.3 + 79.9 = 81.2 seconds in, the text is 00:10 and the warning is silent. It starts
        // once the text drops to 00:09.
        Engine.Run(79.9);
        Assert.Equal("00:10", TimerText());
        Assert.False(warning.isPlaying);
        Engine.Run(0.2);
        Assert.Equal("00:09", TimerText());
        Assert.True(warning.isPlaying);
        Engine.Run(9.8);
        Assert.Equal("00:00", TimerText());
        // 00:00 is reached at 91.2 seconds, and the game over panel follows within 0.2 seconds
        // with time still at normal speed.
        Assert.False(Find("GameOverPanel").activeSelf);
        Engine.Run(0.2);
        Assert.True(Find("GameOverPanel").activeSelf);
        Assert.False(Find("GameplayPanel").activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Printed();
        Engine.Run(1);
        // One second after the game over panel, time slows to 0.1 and a single Heyzap ad is shown.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal("Heyzap: HZInterstitialAd.Show shown\n", Printed().Replace("\r", ""));
    }

    [Fact]
    public void InteriorViewPutsTheOtherCameraAtItsAnchor()
    {
        Play(1, 1);
        // The flag is set after the level has started, and within 0.1 seconds the view switches to
        // OtherCamera at InteriorView.
        RCC_Camera.useInteriorCamera = true;
        Engine.Run(0.1);
        Assert.False(Find("MainCamera").activeSelf);
        Assert.True(Find("OtherCamera").activeSelf);
        Assert.Equal(Find("InteriorView").transform.position, Find("OtherCamera").transform.position);
    }
}
