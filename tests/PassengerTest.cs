/*
 * Plays levels through Play, Program.Do and Engine.Run and follows traffic, passenger waves,
 * pickups and drops by the animator bools, camera positions, announcements and the Passenger_N
 * numbers that are shown. Bool reads one animator parameter by object name. WalkingBack lists
 * which of Passenger_1 to Passenger_9 have WalkBack set. The timed assertions pin each stage of a
 * stop to a window of a few tenths of a second after the trigger.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Traffic and passengers, pickups, drops and level complete, and the rules they rest on.</summary>
public class PassengerTest : GameTest
{
    static bool Bool(string name, string parameter) => Find(name).GetComponent<Animator>().GetBool(parameter);

    /// <summary>
    /// The ?. gives null when no object has that tag, and comparing with true counts that case as
    /// not walking back.
    /// </summary>
    static string WalkingBack() => string.Join(" ", Enumerable.Range(1, 9).Where(i =>
        GameObject.FindGameObjectWithTag("Passenger_" + i)?.GetComponent<Animator>().GetBool("WalkBack") == true));

    [Fact]
    public void TrafficDrivesItsPathsAndTheFirstWaveIsShown()
    {
        Play(4, 0.9);
        // At 0.9 seconds traffic has no path yet. By 1.1 seconds Traffic_1 to Traffic_4 follow
        // TrafficPath_1 and Traffic_5 and Traffic_6 follow TrafficPath_2.
        Assert.Null(Find("Traffic_1").GetComponent<SWS.splineMove>().pathContainer);
        Engine.Run(0.2);
        for (int i = 1; i <= 6; i++)
            Assert.Equal(i <= 4 ? "TrafficPath_1" : "TrafficPath_2", Find("Traffic_" + i).GetComponent<SWS.splineMove>().pathContainer.gameObject.name);
        Vector3 start = Find("Traffic_5").transform.position;
        Engine.Run(0.8);
        // Traffic is already moving at 1.9 seconds while no passenger is shown. The first wave, 1
        // and 2, appears by 2.1 seconds.
        Assert.Equal("", Shown());
        Assert.NotEqual(start, Find("Traffic_5").transform.position);
        Engine.Run(0.2);
        Assert.Equal("1 2", Shown());
        Assert.False(Find("Female_Parabole_A").activeSelf);
        Assert.Equal("PassengerPath_2", Find("Security_officer_Male01").GetComponent<SWS.splineMove>().pathContainer.gameObject.name);
    }

    [Fact]
    public void PickupBoardsTheWaveAndShowsTheNext()
    {
        // Pickup at once hides the pickup trigger, shows the level's drop and final triggers,
        // switches to OtherCamera at CamPos_1 and freezes the bus.
        Play(15, 3, "Pickup");
        Assert.False(Find("Pickup").activeSelf);
        Assert.True(Find("Drop_15").activeSelf);
        Assert.True(Find("Final_15").activeSelf);
        Assert.False(Find("MainCamera").activeSelf);
        Assert.Equal(Find("CamPos_1").transform.position, Find("OtherCamera").transform.position);
        Assert.True(Find("Bus_0").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Find("SittingCube_9").activeSelf);
        Engine.Run(0.6);
        // Doors open and the bus lowers within 0.6 seconds, and the passengers start walking
        // between 0.6 and 1.1 seconds.
        Assert.True(Bool("FrontDoor", "DoorOpen") && Bool("BackDoor", "DoorOpen") && Bool("Bus_0", "Down"));
        Assert.False(Bool("Model_M_Salesman_01", "Walk"));
        Engine.Run(0.5);
        Assert.True(Bool("Model_M_Salesman_01", "Walk") && Bool("Security_officer_Male01", "Walk"));
        Engine.Run(9);
        // At 10.1 seconds the camera has moved to CamPos_2. At 20.1 seconds the main camera is
        // back, and at 22.1 seconds the doors close and the bus moves again.
        Assert.Equal(Find("CamPos_2").transform.position, Find("OtherCamera").transform.position);
        Engine.Run(10);
        Assert.True(Find("MainCamera").activeSelf);
        Assert.False(Find("OtherCamera").activeSelf);
        Engine.Run(2);
        Assert.True(Bool("FrontDoor", "DoorClose") && Bool("Bus_0", "Up"));
        Assert.False(Find("Bus_0").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("-", Announcement());
        Engine.Run(3);
        // The announcement reads "-" until it names the next station between 22.1 and 25.1
        // seconds.
        Assert.Equal("Station_15", Announcement());
        Assert.Equal("1 2", Shown());
        Engine.Run(2);
        Assert.True(Find("GameplayMusic").GetComponent<AudioSource>().isPlaying);
        // The next wave, 3 and 4, is shown between 25.1 and 27.1 seconds. SittingCube_9 is still
        // shown then and hidden two seconds later.
        Assert.Equal("1 2 3 4", Shown());
        Assert.True(Find("SittingCube_9").activeSelf);
        Engine.Run(2);
        Assert.False(Find("SittingCube_9").activeSelf);
    }

    [Theory]
    [InlineData(1, "", "1 2")]
    [InlineData(2, "", "1 2 3")]
    [InlineData(4, "Pickup", "1 2 3 4")]
    [InlineData(17, "Pickup", "1 2 3 4 5 6")]
    [InlineData(7, "Pickup Pick_2", "1 2 3 4 5 6")]
    [InlineData(8, "Pickup Pick_2", "1 2 3 4 5")]
    [InlineData(10, "Pickup Pick_2", "1 2 3 4 5 6 7 8")]
    public void EachLevelPutsOutItsWaves(int level, string stops, string shown)
    {
        // Each pickup gets 27.5 seconds, which is past the 27.1 seconds after which
        // PickupBoardsTheWaveAndShowsTheNext sees the next wave. Levels differ in wave sizes:
        // level 8 shows 5 passengers after two pickups, while level 10 shows 8.
        Play(level, 3);
        foreach (string stop in stops.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Program.Do(stop);
            Engine.Run(27.5);
        }
        Assert.Equal(shown, Shown());
    }

    [Theory]
    [InlineData(9, "Station_9 Station_10 Station_11 Station_12 Station_13 Station_14")]
    [InlineData(17, "Station_17 Station_16 Station_15 Station_14 Station_13 Station_12")]
    public void StopsAnnounceTheStationsAndDropTheirPassengers(int level, string stations)
    {
        // Level 9 counts its stations up from 9 and level 17 counts down from 17. Each pickup's
        // announcement is read 30 seconds after it and each drop's 15.2 seconds after it.
        Play(level, 3);
        string said = "";
        foreach (string pickup in new[] { "Pickup", "Pick_2", "Pick_3" })
        {
            Program.Do(pickup);
            Engine.Run(30);
            said += " " + Announcement();
        }
        foreach ((string drop, string leaving) in new[] { ("Drop", "1 2"), ("Drop_2", "3 4"), ("Drop_3", "5 6") })
        {
            Program.Do(drop);
            Engine.Run(1.2);
            // Each drop sends back the pair boarded at the matching pickup: Drop 1 and 2, Drop_2 3
            // and 4, Drop_3 5 and 6.
            Assert.Equal(leaving, WalkingBack());
            Engine.Run(14);
            said += " " + Announcement();
        }
        Assert.Equal(stations, said.Trim());
    }

    [Fact]
    public void DropLetsTwoPassengersWalkBackAndFinalDropCompletesTheLevel()
    {
        // At 0.2 seconds after Drop, the front door is open and the bus is frozen.
        Play(1, 3, "Pickup", 30, "Drop", 0.2);
        Assert.True(Bool("FrontDoor", "DoorOpen") && Find("Bus_0").GetComponent<Rigidbody>().isKinematic);
        Engine.Run(1);
        Assert.Equal("1 2", WalkingBack());
        // Passengers walk back by running their path in reverse, and they have moved one second
        // later.
        Assert.True(Find("Model_M_Salesman_01").GetComponent<SWS.splineMove>().reverse);
        Vector3 boarded = Find("Model_M_Salesman_01").transform.position;
        Engine.Run(1);
        Assert.NotEqual(boarded, Find("Model_M_Salesman_01").transform.position);
        Engine.Run(7);
        // Nine seconds after the drop no one is walking back. The door closes by 9.7 seconds and
        // the next station is announced by 12.7 seconds.
        Assert.Equal("", WalkingBack());
        Engine.Run(0.5);
        Assert.True(Bool("FrontDoor", "DoorClose"));
        Engine.Run(3);
        Assert.Equal("Station_4", Announcement());
        Program.Do("FinalDrop");
        Engine.Run(8.2);
        // FinalDrop needs 8.2 seconds to reach "Thanks", and the complete panel follows three
        // seconds later.
        Assert.Equal("Thanks", Announcement());
        Engine.Run(3);
        Assert.True(Find("CompletePanel").activeSelf);
    }

    [Fact]
    public void LevelCompleteStopsTheCountdownOrbitsUnlocksAndShowsOneAd()
    {
        PlayerPrefs.SetInt("UnLockedLevelsCity", 2);
        Play(2, 3, "Final");
        Assert.Equal("Thanks", Announcement());
        // Completing level 2 with 2 city levels unlocked raises the city count to 3 and the
        // offroad count from 0 to 1.
        Assert.Equal(3, PlayerPrefs.GetInt("UnLockedLevelsCity"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnLockedLevelsOffroad"));
        string stopped = TimerText();
        Engine.Run(1);
        Assert.False(Find("MainCamera").GetComponent<RCC_Camera>().enabled);
        // One second after completion the follow camera is disabled and the view has turned about
        // 30 degrees about the up axis, compared to two decimals.
        Assert.Equal(Quaternion.AngleAxis(30, Vector3.up).y, Find("MainCamera").transform.rotation.y, 2);
        Engine.Run(1.9);
        Assert.False(Find("CompletePanel").activeSelf);
        Engine.Run(0.2);
        // The complete panel appears between 2.9 and 3.1 seconds after Final, with audio still on.
        // Half a second later audio is muted and one Unity ad is shown.
        Assert.True(Find("CompletePanel").activeSelf);
        Assert.False(Find("GameplayPanel").activeSelf);
        Assert.Equal(1, AudioListener.volume);
        Printed();
        Engine.Run(0.5);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Unity Ads: Show shown\n", Printed().Replace("\r", ""));
        // The timer text is read just after Final and must stay the same to the end.
        Assert.Equal(stopped, TimerText());
    }

    /// <summary>
    /// Level 3 with both counts at 5 changes neither. Level 12 with offroad at 12 raises only
    /// offroad, to 13, and leaves city at 0.
    /// </summary>
    [Theory]
    [InlineData(3, 5, 5, 5, 5)]
    [InlineData(12, 0, 12, 0, 13)]
    public void UnlocksRiseOnlyForTheHighestLevelAndCityOnlyUpToTen(int level, int city, int offroad, int cityAfter, int offroadAfter)
    {
        PlayerPrefs.SetInt("UnLockedLevelsCity", city);
        PlayerPrefs.SetInt("UnLockedLevelsOffroad", offroad);
        Play(level, 3, "Final");
        Assert.Equal(cityAfter, PlayerPrefs.GetInt("UnLockedLevelsCity"));
        Assert.Equal(offroadAfter, PlayerPrefs.GetInt("UnLockedLevelsOffroad"));
    }
}
