using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as the engine would load them, built in code with plain placeholders and no art:
/// scene 0 the menu, scene 1 the gameplay scene, scene 2 the ad test panel.
/// </summary>
public static class Scenes
{
    /// <summary>The characters the seats know, one per Passenger_N.</summary>
    static readonly string[] characters = { "Model_M_Salesman_01", "Security_officer_Male01", "Civilian_Female02", "Female_Parabole_A", "Civilian_Male04", "Girl_Parabole_A", "Civilian_Male03", "NewsReader", "Boy_Parabole_A" };
    public static readonly string[] StopTags = { "Pickup", "Pick_2", "Pick_3", "Drop", "Drop_2", "Drop_3", "FinalDrop", "Final" };

    public static void Register()
    {
        Engine.Register(0, Menu);
        Engine.Register(1, Gameplay);
        Engine.Register(2, AdTest);
    }

    /// <summary>The menu, then the player's choice of level and bus, then the gameplay scene.</summary>
    public static void Start(int level, int bus)
    {
        Register();
        Application.LoadLevel(0);
        Engine.Frame(Engine.Step);
        MenuManager.levelNumber = level;
        MenuManager.carSelected = bus;
        Application.LoadLevel(1);
    }

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    static GameObject Make(string name, string tag = "Untagged", bool active = true, GameObject parent = null, Vector3 position = default)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.SetActive(active);
        o.transform.parent = parent?.transform;
        o.transform.position = position;
        return o;
    }

    static T With<T>(string name, string tag = "Untagged", bool active = true, GameObject parent = null) where T : Component, new() => Make(name, tag, active, parent).AddComponent<T>();

    static void Menu()
    {
        GameObject menu = Make("Menu");
        menu.AddComponent<MenuManager>();
        menu.AddComponent<AdInitialization>();
    }

    static void AdTest() => With<AdsScript>("AdsPanel");

    static GameObject Path(string name, GameObject parent, params Vector3[] waypoints)
    {
        GameObject path = Make(name, parent: parent);
        path.AddComponent<PathManager>();
        for (int i = 0; i < waypoints.Length; i++)
            Make("Waypoint_" + i, parent: path, position: waypoints[i]);
        return path;
    }

    static void Gameplay()
    {
        GameObject[] levels = Enumerable.Range(1, 20).Select(i => Make("Level_" + i, position: new Vector3(100 * i, 0, 0))).ToArray();
        GameObject city = Make("City"), offRoad = Make("OffRoad");
        GameObject gameplayPanel = Make("GameplayPanel"), completePanel = Make("CompletePanel", active: false);
        GameObject failPanel = Make("FailPanel", active: false), gameOverPanel = Make("GameOverPanel", active: false);
        GameObject mainCamera = Make("MainCamera", "MainCamera");
        mainCamera.AddComponent<RCC_Camera>();
        GameObject otherCamera = Make("OtherCamera", active: false);
        otherCamera.AddComponent<Animator>().enabled = false;
        Make("CamPos_1", "CamPos_1", position: new Vector3(0, 5, -20));
        Make("CamPos_2", "CamPos_2", position: new Vector3(20, 5, 0));
        Make("InteriorView", "InteriorView", position: new Vector3(0, 2, 1));

        GameObject pathManager = Make("PathManager", "PathManager");
        Path("TrafficPath_1", pathManager, new Vector3(0, 0, 50), new Vector3(200, 0, 50), new Vector3(400, 0, 50));
        Path("TrafficPath_2", pathManager, new Vector3(400, 0, -50), new Vector3(200, 0, -50), new Vector3(0, 0, -50));
        GameObject[] traffic = Enumerable.Range(1, 6).Select(i => { GameObject car = Make("Traffic_" + i); car.AddComponent<splineMove>(); return car; }).ToArray();

        GameObject pathManagerPassengers = Make("PathManagerPassengers", "PathManagerPassengers");
        for (int i = 0; i < characters.Length; i++)
        {
            Path("PassengerPath_" + (i + 1), pathManagerPassengers, new Vector3(2 * i, 0, 10), new Vector3(2 * i, 0, 0));
            GameObject passenger = Make(characters[i], "Passenger_" + (i + 1), position: new Vector3(2 * i, 0, 12));
            passenger.AddComponent<Animator>();
            // Standing still until the game puts this passenger out in a wave.
            passenger.AddComponent<splineMove>().enabled = false;
        }
        GameObject[] sittingCubes = Enumerable.Range(1, 9).Select(i => Make("SittingCube_" + i, active: false)).ToArray();

        AudioSource doorOpenSound = With<AudioSource>("DoorOpenSound"), thanxSound = With<AudioSource>("ThanxSound");
        AudioSource music = With<AudioSource>("GameplayMusic"), timeEndSound = With<AudioSource>("TimeEndSound");
        thanxSound.clip = new AudioClip { name = "Thanks" };
        AudioClip[] stationNames = Enumerable.Range(1, 20).Select(i => new AudioClip { name = "Station_" + i }).ToArray();

        // Level 15's drop and final stops stay hidden until its first pickup; on other levels they are always there.
        GameObject drop_15 = Make("Drop_15", "Drop", false), final_15 = Make("Final_15", "Final", false);
        drop_15.AddComponent<BoxCollider>();
        final_15.AddComponent<BoxCollider>();
        foreach (string stop in StopTags.Where(t => MenuManager.levelNumber != 15 || (t != "Drop" && t != "Final")))
            With<BoxCollider>(stop, stop);

        GameObject[] buses = new GameObject[6];
        for (int i = 0; i < buses.Length; i++)
        {
            buses[i] = Make("Bus_" + i, "Player", false);
            buses[i].AddComponent<Rigidbody>();
            buses[i].AddComponent<BoxCollider>();
            PassengersController controller = buses[i].AddComponent<PassengersController>();
            controller.mainCamera = mainCamera;
            controller.otherCamera = otherCamera;
            controller.gameplayPanel = gameplayPanel;
            controller.completePanel = completePanel;
            controller.failPanel = failPanel;
            controller.drop_15 = drop_15;
            controller.final_15 = final_15;
            controller.pathManager = pathManager;
            controller.pathManagerPassengers = pathManagerPassengers;
            controller.doorFront = With<Animator>("FrontDoor", parent: buses[i]);
            controller.doorBack = With<Animator>("BackDoor", parent: buses[i]);
            controller.bus = buses[i].AddComponent<Animator>();
            controller.sittingCubes = sittingCubes;
            controller.trafficVehicles = traffic;
            controller.doorOpenSound = doorOpenSound;
            controller.thanxSound = thanxSound;
            controller.gameplaySound = music;
            controller.stationNames = stationNames;
        }

        Timer timer = With<Timer>("Timer");
        timer.gameOverPanel = gameOverPanel;
        timer.gamePlayPanel = gameplayPanel;
        timer.timeEndAudio = timeEndSound;
        timer.Timetxt = With<Text>("TimerText", parent: gameplayPanel);

        // The manager's own object is the hazard: a bus that enters it fails the level.
        GameObject hazard = Make("GamePlayManager", "Hazard");
        hazard.AddComponent<BoxCollider>();
        GamePlayManager manager = hazard.AddComponent<GamePlayManager>();
        manager.gameObj = Make("Controls", active: false);
        manager.gameplayPanel = gameplayPanel;
        manager.failPanel = failPanel;
        manager.city = city;
        manager.offRoad = offRoad;
        manager.mainCamera = mainCamera;
        manager.levels = levels;
        manager.buses = buses;
        manager.skyboxCity = new Material { name = "SkyboxCity" };
        manager.skyboxOffroad = new Material { name = "SkyboxOffroad" };
        manager.gamePlayMusic = music;
    }
}
