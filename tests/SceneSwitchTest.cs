/*
 * Checks the three buttons that leave a level. Each test starts a level, lets it run, sends the
 * button through Program.Do and then reads the loaded scene, MenuManager.levelNumber and the timer
 * after the reload.
 */
using UnityEngine;
using Xunit;

/// <summary>Restart, Next and Home.</summary>
public class SceneSwitchTest : GameTest
{
    [Fact]
    public void NextPlaysTheFollowingLevel()
    {
        Scenes.Start(3, 1);
        Engine.Run(1);
        Printed();
        // Next from level 3 shows an AdMob interstitial, loads scene 1 with level 4, and restarts
        // the countdown at 02:30.
        Program.Do("Next");
        Engine.Run(3);
        Assert.Contains("AdMob: showInterstitial shown", Printed());
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(4, MenuManager.levelNumber);
        Assert.Equal("02:30", TimerText());
    }

    [Fact]
    public void HomeStaysAtTheMenu()
    {
        Scenes.Start(3, 1);
        Engine.Run(1);
        Program.Do("Home");
        Engine.Run(5);
        // Home loads scene 0, leaves levelNumber at 3 and leaves no object tagged Player.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(3, MenuManager.levelNumber);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void RestartReplaysTheLevelWithTheTimerReset()
    {
        Scenes.Start(2, 0);
        Engine.Run(3);
        Program.Do("Final");
        Engine.Run(1);
        // One second after Final the timer is stopped and GameOverChecker is 2.
        Assert.True(Timer.stop);
        Assert.Equal(2, Timer.GameOverChecker);
        Program.Do("Restart");
        // Restart clears both statics at once, before the reload that follows.
        Assert.False(Timer.stop);
        Assert.Equal(0, Timer.GameOverChecker);
        Engine.Run(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(2, MenuManager.levelNumber);
        // The replayed level 2 begins again at 01:40, with the gameplay panel shown and the
        // complete panel hidden.
        Assert.Equal("01:40", TimerText());
        Assert.True(Scenes.Find("GameplayPanel").activeSelf);
        Assert.False(Scenes.Find("CompletePanel").activeSelf);
    }
}
