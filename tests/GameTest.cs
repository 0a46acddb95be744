using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Sets the statics the tests rely on and records what the ad stand-ins print.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(printed);
        PlayerPrefs.SetInt("ADSUNLOCK", 0);
        PlayerPrefs.SetInt("UnLockedLevelsCity", 0);
        PlayerPrefs.SetInt("UnLockedLevelsOffroad", 0);
        MenuManager.nextCity = MenuManager.next = false;
        Timer.stop = false;
        Timer.GameOverChecker = 0;
        PassengersController.sound = true;
        RCC_Camera.useInteriorCamera = false;
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    public void Dispose() => Console.SetOut(console);

    protected static GameObject Find(string name) => Scenes.Find(name);

    /// <summary>Starts the level with the bus and plays the given seconds, then each stop followed by its seconds.</summary>
    protected static void Play(int level, params object[] steps)
    {
        Scenes.Start(level, 0);
        foreach (object step in steps)
            Program.Do(Convert.ToString(step, System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>The numbers of the Passenger_N objects the game has put out and that are still shown.</summary>
    protected static string Shown() => string.Join(" ", Program.Shown());

    protected static string Announcement() => Program.Announcement();

    protected static string TimerText() => Program.TimerText();

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }
}
