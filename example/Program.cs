using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Builds the menu, loads the chosen level with the chosen bus,
/// then runs each step and prints one status line after it.
/// Usage: example LEVEL BUS [STEP...]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2 || !int.TryParse(args[0], out int level) || !int.TryParse(args[1], out int bus))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL BUS [STEP...]");
            return 2;
        }
        Scenes.Start(level, bus);
        foreach (string step in args.Skip(2))
        {
            Console.WriteLine("> " + step);
            Do(step);
            Console.WriteLine(Status());
        }
        return 0;
    }

    /// <summary>
    /// A number plays that many seconds; a public method of a script in the scene is pressed as a UI
    /// button (Name:argument passes one string); any other word is a tag, and the bus drives into the
    /// active trigger with that tag. Returns false for a word that is none of these.
    /// </summary>
    public static bool Do(string step)
    {
        if (double.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
        {
            Engine.Run(seconds);
            return true;
        }
        string[] press = step.Split(':', 2);
        foreach (MonoBehaviour script in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
        {
            MethodInfo button = script.GetType().GetMethod(press[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (button != null && button.GetParameters().Length == press.Length - 1)
            {
                button.Invoke(script, press.Skip(1).ToArray());
                return true;
            }
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject trigger = Engine.Objects.FirstOrDefault(o => o.tag == step && o.activeInHierarchy && o.GetComponent<Collider>() != null);
        if (player == null || trigger == null)
        {
            Console.WriteLine("unknown step: " + step);
            return false;
        }
        // As the physics engine would: both sides of the contact get OnTriggerEnter, while both colliders are on.
        Collider busCollider = player.GetComponent<Collider>(), triggerCollider = trigger.GetComponent<Collider>();
        if (busCollider.enabled && triggerCollider.enabled)
        {
            trigger.SendMessage("OnTriggerEnter", busCollider);
            player.SendMessage("OnTriggerEnter", triggerCollider);
        }
        return true;
    }

    public static string Status()
    {
        string unlocked = $"unlocked city {PlayerPrefs.GetInt("UnLockedLevelsCity")} offroad {PlayerPrefs.GetInt("UnLockedLevelsOffroad")}";
        string common = $"timeScale {Time.timeScale:0.##} volume {AudioListener.volume:0.##} {unlocked}";
        if (Application.loadedLevel != 1)
            return $"t={Time.time:0.00} scene {Application.loadedLevel} (menu) {common}";
        string panel = new[] { "CompletePanel", "FailPanel", "GameOverPanel", "GameplayPanel" }.FirstOrDefault(p => Scenes.Find(p).activeSelf) ?? "none";
        return $"t={Time.time:0.00} level {MenuManager.levelNumber} timer {TimerText() ?? "--:--"} panel {panel} passengers {Shown().Count()} announcement {Announcement()} {common}";
    }

    /// <summary>The numbers of the Passenger_N objects the game has put out and that are still shown.</summary>
    public static IEnumerable<int> Shown() => Enumerable.Range(1, 9).Where(i =>
        GameObject.FindGameObjectWithTag("Passenger_" + i)?.GetComponent<SWS.splineMove>().enabled == true);

    /// <summary>The station or thanks clip last played, or "-".</summary>
    public static string Announcement()
    {
        AudioSource thanx = Scenes.Find("ThanxSound").GetComponent<AudioSource>();
        return thanx.isPlaying ? thanx.clip.name : "-";
    }

    public static string TimerText() => Scenes.Find("TimerText").GetComponent<UnityEngine.UI.Text>().text;
}
