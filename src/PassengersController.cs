/*
 * Runs a bus level's passenger flow. On start it picks a passenger count from
 * MenuManager.levelNumber, finds and hides the tagged passengers, then shows the first two or
 * three on their paths, and trigger colliders the bus drives into start the pickup, drop and
 * completion coroutines. Each stop freezes the Rigidbody, cuts to fixed camera shots, opens the
 * doors and lowers the bus through animator bools, moves passengers along splineMove paths, then
 * closes up and plays a station clip chosen by level and stop. The counter field is set once in
 * PassengersInit and marks where later passenger batches begin, so stops rely on that coroutine
 * having finished first. LevelComplete writes unlock progress to PlayerPrefs, shows the complete
 * panel and tries one interstitial ad source after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using SWS;
using Heyzap;
using UnityEngine.Advertisements;

/// <summary>
/// Controls passengers stuffs, how to pick up and drop them, level completion etc.
/// </summary>
public class PassengersController : MonoBehaviour
{
    /// <summary>
    /// mainCamera carries the RCC_Camera follow camera; otherCamera is placed at tagged transforms
    /// for interior and cutscene views, and the two are switched by toggling their active state.
    /// </summary>
    public GameObject mainCamera, otherCamera;
    /// <summary>
    /// final_15 and drop_15 are enabled only when level 15 hits its Pickup trigger.
    /// </summary>
    public GameObject gameplayPanel, completePanel, failPanel, final_15, drop_15;
    public GameObject pathManager, pathManagerPassengers;
    public Animator doorFront, doorBack, bus;
    /// <summary>
    /// Every pick coroutine indexes entries 0 to 8, so this array needs at least nine entries.
    /// </summary>
    public GameObject[] sittingCubes;
    /// <summary>
    /// Entries 0 to 3 follow the first traffic path and any further entries follow the second, as
    /// assigned in StartInitial.
    /// </summary>
    public GameObject[] trafficVehicles;
    SWS.PathManager path_1, path_2;
    SWS.PathManager[] passengersPath;
    /// <summary>
    /// Static, so it keeps its value across scene loads; it gates only the restart of gameplay
    /// music after each stop.
    /// </summary>
    public static bool sound = true;
    public AudioSource doorOpenSound, thanxSound, gameplaySound;
    public AudioClip[] stationNames;
    /// <summary>
    /// Saved in Start because each stop overwrites thanxSound.clip with a station name, and
    /// LevelComplete puts this clip back.
    /// </summary>
    AudioClip thanksClip;

    /// <summary>
    /// Set only by LevelComplete; Update then orbits the main camera around the bus every frame.
    /// </summary>
    bool rotateCamera;

    /// <summary>
    /// Index i holds the object tagged Passenger_(i+1), and its splineMove is given
    /// passengersPath[i], so passenger and path indices always match.
    /// </summary>
    GameObject[] passengers;
    Animator[] passengerAnimators;

    /// <summary>
    /// Holds how many passengers PassengersInit showed at level start (2 or 3). It never changes
    /// after that, and the second pickup batch starts at this index.
    /// </summary>
    int counter = 0;

    void Start()
    {
        // Delayed by one second. PassengersInit waits 0.75 + 0.5 + 0.75 = 2 seconds before it
        // reads passengersPath, so the paths are already filled by the time they are used.
        Invoke("StartInitial", 1f);  

        // Maps the level to the number of tagged passengers it uses: 1,11 → 2; 2,3,12,13 → 3;
        // 4,5,14,15,16 → 4; 6,8 → 5; 7,9,17 → 6; 10,18 → 8; 19,20 → 9. Any other level starts no
        // coroutine, and the passenger arrays stay unassigned.
        if (MenuManager.levelNumber == 1 || MenuManager.levelNumber == 11)
            StartCoroutine(PassengersInit(2));
        else if (MenuManager.levelNumber == 2 || MenuManager.levelNumber == 12 || MenuManager.levelNumber == 13 || MenuManager.levelNumber == 3)
            StartCoroutine(PassengersInit(3));
        else if (MenuManager.levelNumber == 4 || MenuManager.levelNumber == 5 || MenuManager.levelNumber == 14 || MenuManager.levelNumber == 15 || MenuManager.levelNumber == 16)
            StartCoroutine(PassengersInit(4));

        else if (MenuManager.levelNumber == 6 || MenuManager.levelNumber == 8)
            StartCoroutine(PassengersInit(5));
        else if (MenuManager.levelNumber == 7 || MenuManager.levelNumber == 9 || MenuManager.levelNumber == 17)
            StartCoroutine(PassengersInit(6));


        else if (MenuManager.levelNumber == 10 || MenuManager.levelNumber == 18)
            StartCoroutine(PassengersInit(8));

        else if (MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
            StartCoroutine(PassengersInit(9));


        thanksClip = thanxSound.clip;

        
    }
    void StartInitial()
    {
        // The object tagged PathManager must have at least two children with SWS.PathManager:
        // child 0 is the first traffic lane and child 1 the second.
        pathManager = GameObject.FindGameObjectWithTag("PathManager");
        path_1 = pathManager.transform.GetChild(0).GetComponent<SWS.PathManager>();
        path_2 = pathManager.transform.GetChild(1).GetComponent<SWS.PathManager>();

        for(int i = 0; i < trafficVehicles.Length; i++)
        {
            // Vehicles 0 to 3 start on path_1 and every later vehicle on path_2, so all traffic
            // starts moving one second into the level.
            if (i >= 0 && i <= 3)
            {
                trafficVehicles[i].GetComponent<splineMove>().pathContainer = path_1;
                trafficVehicles[i].GetComponent<splineMove>().StartMove();
            }
            else
            {
                trafficVehicles[i].GetComponent<splineMove>().pathContainer = path_2;
                trafficVehicles[i].GetComponent<splineMove>().StartMove();
            }
        }

        pathManagerPassengers = GameObject.FindGameObjectWithTag("PathManagerPassengers");
        // One path per child of the PathManagerPassengers object, in child order, so child i
        // becomes the path of passenger i.
        passengersPath = new SWS.PathManager[pathManagerPassengers.transform.childCount];
        for (int i = 0; i < passengersPath.Length; i++)
        {
            passengersPath[i] = pathManagerPassengers.transform.GetChild(i).GetComponent<SWS.PathManager>();
        }
    }

    void Update()
    {
        // Turns off the follow camera so it does not fight the orbit, then rotates 30 degrees per
        // second around the bus's vertical axis; for example, a full circle takes 12 seconds.
        if (rotateCamera)
        {
            mainCamera.GetComponent<RCC_Camera>().enabled = false;
            mainCamera.transform.RotateAround(gameObject.transform.position, Vector3.up, 30f * Time.deltaTime);
        }

        // While the interior flag is on, this runs every frame: it swaps to otherCamera and snaps
        // it to the InteriorView transform, so the view follows the bus.
        if (RCC_Camera.useInteriorCamera)
        {
            mainCamera.SetActive(false);
            otherCamera.SetActive(true);

            otherCamera.transform.position = GameObject.FindGameObjectWithTag("InteriorView").transform.position;
            otherCamera.transform.rotation = GameObject.FindGameObjectWithTag("InteriorView").transform.rotation;
        }
    }

    IEnumerator ChangeCamPositions()
    {
        mainCamera.SetActive(false);
        otherCamera.SetActive(true);

        // Clearing the interior flag stops Update from moving otherCamera back to the interior
        // view during the cutscene shots.
        RCC_Camera.useInteriorCamera = false;
        otherCamera.transform.position = GameObject.FindGameObjectWithTag("CamPos_1").transform.position;
        otherCamera.transform.rotation = GameObject.FindGameObjectWithTag("CamPos_1").transform.rotation;

        // Shot one lasts 10 seconds and shot two another 10, so the cutscene ends about 20 seconds
        // after it starts. That roughly matches the 20-second boarding wait in the pick
        // coroutines.
        yield return new WaitForSeconds(10f);
        otherCamera.transform.position = GameObject.FindGameObjectWithTag("CamPos_2").transform.position;
        otherCamera.transform.rotation = GameObject.FindGameObjectWithTag("CamPos_2").transform.rotation;

        // Only when carSelected is 0 does otherCamera's Animator run during the second shot; it is
        // turned off again before control returns to the main camera.
        if (MenuManager.carSelected == 0)
            otherCamera.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(10f);

        if (MenuManager.carSelected == 0)
            otherCamera.GetComponent<Animator>().enabled = false;

        otherCamera.SetActive(false);
        mainCamera.SetActive(true);
    }

    IEnumerator ChangeDropCam()
    {
        mainCamera.SetActive(false);
        otherCamera.SetActive(true);

        RCC_Camera.useInteriorCamera = false;

        // Builds the tags CamPos_1 then CamPos_2, holding each shot for 3 seconds; with the extra
        // half second below, the drop cutscene lasts 6.5 seconds.
        for(int i = 1; i < 3; i++)
        {
            otherCamera.transform.position = GameObject.FindGameObjectWithTag("CamPos_" + i).transform.position;
            otherCamera.transform.rotation = GameObject.FindGameObjectWithTag("CamPos_" + i).transform.rotation;
            yield return new WaitForSeconds(3f);
        }

        yield return new WaitForSeconds(0.5f);

        otherCamera.SetActive(false);
        mainCamera.SetActive(true);
    }

    /// <summary>
    /// Assigns passengers gameobjects and their animators.
    /// </summary>
    /// <param name="passengerCount">Passengers the level uses.</param>
    IEnumerator PassengersInit(int passengerCount)
    {
        // passengerCount must not exceed the number of Passenger_N tags in the scene, or
        // FindGameObjectWithTag returns null and GetComponent throws.
        passengers = new GameObject[passengerCount];
        passengerAnimators = new Animator[passengerCount];

        // The passengers are found before they are hidden because FindGameObjectWithTag only
        // returns active objects; after this step the arrays hold the references while the objects
        // are inactive.
        yield return new WaitForSeconds(0.75f);
        for (int i = 0; i < passengerCount; i++)
        {
            passengers[i] = GameObject.FindGameObjectWithTag("Passenger_" + (i + 1));
            passengerAnimators[i] = passengers[i].GetComponent<Animator>();
        }

        yield return new WaitForSeconds(0.5f);

        // Every passenger is hidden and frozen, animator and spline mover included, so only the
        // batches turned on later appear.
        for (int i = 0; i < passengers.Length; i++)
        {
            passengers[i].SetActive(false);
            passengerAnimators[i].enabled = false;
            passengers[i].GetComponent<splineMove>().enabled = false;
        }

        yield return new WaitForSeconds(0.75f);

        // These levels start with three passengers on their paths and all others with two. The
        // loop leaves counter at 3 or 2, which later batches use as their starting index.
        if (MenuManager.levelNumber == 2 || MenuManager.levelNumber == 3 || MenuManager.levelNumber == 6 || 
            MenuManager.levelNumber == 10 || MenuManager.levelNumber == 12 || MenuManager.levelNumber == 13 || MenuManager.levelNumber == 17 || 
            MenuManager.levelNumber == 18 || MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
        {
            while (counter < 3)
            {
                passengers[counter].SetActive(true);
                passengerAnimators[counter].enabled = true;
                passengers[counter].GetComponent<splineMove>().enabled = true;
                // Assigns the path but does not start moving; ActiveWalk_1 starts the walk when
                // the bus arrives at the Pickup trigger.
                passengers[counter].GetComponent<splineMove>().pathContainer = passengersPath[counter];

                counter += 1;
            }
        }
        else
        {
            while (counter < 2)
            {
                passengers[counter].SetActive(true);
                passengerAnimators[counter].enabled = true;
                passengers[counter].GetComponent<splineMove>().enabled = true;
                passengers[counter].GetComponent<splineMove>().pathContainer = passengersPath[counter];

                counter += 1;
            }
        }
    }

    /// <summary>
    /// Trigger tags decide the stop: Pickup, Pick_2 and Pick_3 board passengers, Drop, Drop_2,
    /// Drop_3 and FinalDrop let them off, and Final completes the level directly.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Pickup")
        {
            // Level 15 reveals its own drop and final triggers only after the first pickup has
            // been reached.
            if (MenuManager.levelNumber == 15)
            {
                drop_15.SetActive(true);
                final_15.SetActive(true);
            }

            StartCoroutine(PickupPassengers());
            // Each trigger object is deactivated once it has been hit, so a stop can start only
            // once even if the bus stays inside the collider.
            collider.gameObject.SetActive(false);

        }
        else if (collider.gameObject.tag == "Pick_2")
        {
            StartCoroutine(Pick_2Passengers());
            collider.gameObject.SetActive(false);
        }
        else if (collider.gameObject.tag == "Pick_3")
        {
            StartCoroutine(Pick_3Passengers());
            collider.gameObject.SetActive(false);
        }
        else if (collider.gameObject.tag == "Drop")
        {
            collider.gameObject.SetActive(false);
            StartCoroutine(DropPassengers_1());
        }
        else if (collider.gameObject.tag == "Drop_2")
        {
            collider.gameObject.SetActive(false);
            StartCoroutine(DropPassengers_2());
        }
        else if (collider.gameObject.tag == "Drop_3")
        {
            collider.gameObject.SetActive(false);
            StartCoroutine(DropPassengers_3());
        }
        else if (collider.gameObject.tag == "FinalDrop")
        {
            StartCoroutine(DropPassengers_Final());
            collider.gameObject.SetActive(false);
        }
        else if (collider.gameObject.tag == "Final")
        {
            collider.gameObject.SetActive(false);
            StartCoroutine(LevelComplete());
        }
    }

    #region Pick&drop stuffs

    /// <summary>
    /// First stop: the bus is frozen, the cutscene runs, the doors open, passengers walk in for 20
    /// seconds, then the doors close, the station clip plays and the next batch is placed at its
    /// waiting spots.
    /// </summary>
    IEnumerator PickupPassengers()
    {
        doorOpenSound.Play();
        gameplaySound.Stop();

        StartCoroutine(ChangeCamPositions());

        // A kinematic Rigidbody holds the bus in place while passengers board; it is released
        // after the doors close.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        // The sitting cubes are shown for the length of the stop and hidden again 2 seconds after
        // the music restarts.
        for (int i = 0; i < 9; i++)
        {
            sittingCubes[i].SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);

        // Each animator gets a pair of opposite bools (open/close, down/up), and the closing step
        // below swaps both pairs back.
        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(0.5f);

        // The first batch walks now; moveToPath makes each splineMove go to the start of its path
        // before following it.
        ActiveWalk_1();

        yield return new WaitForSeconds(20f);

        doorOpenSound.Play();

        yield return new WaitForSeconds(1f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        yield return new WaitForSeconds(3f);

        // The station clip for the first stop is levelNumber - 1; for example, level 5 plays clip
        // 4. The array must therefore hold at least levelNumber entries.
        thanxSound.clip = stationNames[MenuManager.levelNumber - 1];
        thanxSound.Play();

        yield return new WaitForSeconds(2f);

        if (sound)
            gameplaySound.Play();

        // Places the second batch, beginning at counter, for the next stop. Level 4 example:
        // counter is 2, so passengers 2 and 3 appear with paths 2 and 3. Levels 17, 19 and 20
        // place three instead; level 19 places passengers 3, 4 and 5.
        if ((MenuManager.levelNumber >= 4 && MenuManager.levelNumber <= 10) || MenuManager.levelNumber == 14 ||
            MenuManager.levelNumber == 15 || MenuManager.levelNumber == 16 || MenuManager.levelNumber == 18)
        {
            for (int i = counter; i < counter + 2; i++)
            {
                passengers[i].SetActive(true);
                passengerAnimators[i].enabled = true;
                passengers[i].GetComponent<splineMove>().enabled = true;
                passengers[i].GetComponent<splineMove>().pathContainer = passengersPath[i];
            }
        }
        else if(MenuManager.levelNumber == 17 || MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
        {
            for (int i = counter; i < counter + 3; i++)
            {
                passengers[i].SetActive(true);
                passengerAnimators[i].enabled = true;
                passengers[i].GetComponent<splineMove>().enabled = true;
                passengers[i].GetComponent<splineMove>().pathContainer = passengersPath[i];
            }
        }

        yield return new WaitForSeconds(2f);
        for (int i = 0; i < 9; i++)
        {
            sittingCubes[i].SetActive(false);
        }
    }

    /// <summary>
    /// Second stop. It follows the same door, camera and timing order as the first, but boards the
    /// batch set up by PickupPassengers and places the third batch.
    /// </summary>
    IEnumerator Pick_2Passengers()
    {
        for (int i = 0; i < 9; i++)
        {
            sittingCubes[i].SetActive(true);
        }

        doorOpenSound.Play();
        gameplaySound.Stop();
        StartCoroutine(ChangeCamPositions());

        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(0.5f);

        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(0.5f);

        ActiveWalk_2();

        yield return new WaitForSeconds(20f);

        doorOpenSound.Play();

        yield return new WaitForSeconds(1f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        yield return new WaitForSeconds(3f);

        // Below level 15 the index steps up by one from the first stop (level 5 uses clip 5). From
        // level 15 on it steps down (level 16 uses clip 14, level 15 uses clip 13), so two level
        // ranges can share the same clips.
        if (MenuManager.levelNumber < 15)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber];
            thanxSound.Play();
        }

        else if (MenuManager.levelNumber > 14)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber - 2];
            thanxSound.Play();
        }

        yield return new WaitForSeconds(2f);

        if (sound)
            gameplaySound.Play();

        // The third batch is taken from the end of the array. Level 7 has six passengers, so 4 and
        // 5 appear; level 8 shows only passenger 4; level 10 shows 5, 6 and 7.
        if (MenuManager.levelNumber == 7 || MenuManager.levelNumber == 9)
        {
            for (int i = passengers.Length - 2; i < passengers.Length; i++)
            {
                passengers[i].SetActive(true);
                passengerAnimators[i].enabled = true;
                passengers[i].GetComponent<splineMove>().enabled = true;
                passengers[i].GetComponent<splineMove>().pathContainer = passengersPath[i];
            }
        }
        else if (MenuManager.levelNumber == 8)
        {
            passengers[passengers.Length - 1].SetActive(true);
            passengerAnimators[passengers.Length - 1].enabled = true;
            passengers[passengers.Length - 1].GetComponent<splineMove>().enabled = true;
            passengers[passengers.Length - 1].GetComponent<splineMove>().pathContainer = passengersPath[passengers.Length - 1];
        }
        else if(MenuManager.levelNumber == 10 || MenuManager.levelNumber == 18 || MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
        {
            for (int i = passengers.Length - 3; i < passengers.Length; i++)
            {
                passengers[i].SetActive(true);
                passengerAnimators[i].enabled = true;
                passengers[i].GetComponent<splineMove>().enabled = true;
                passengers[i].GetComponent<splineMove>().pathContainer = passengersPath[i];
            }
        }

        yield return new WaitForSeconds(2f);
        for (int i = 0; i < 9; i++)
        {
            sittingCubes[i].SetActive(false);
        }
    }

    /// <summary>
    /// Third stop: it boards the batch placed by Pick_2Passengers and places nobody new.
    /// </summary>
    IEnumerator Pick_3Passengers()
    {
        for (int i = 0; i < 9; i++)
        {
            sittingCubes[i].SetActive(true);
        }

        doorOpenSound.Play();
        gameplaySound.Stop();
        StartCoroutine(ChangeCamPositions());

        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(0.5f);

        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(0.5f);

        ActiveWalk_3();

        yield return new WaitForSeconds(20f);

        doorOpenSound.Play();

        yield return new WaitForSeconds(1f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        yield return new WaitForSeconds(3f);

        // Continues the station sequence: one above Pick_2's clip below level 15 (level 5 uses 6),
        // and one below it from level 15 on (level 16 uses 13).
        if (MenuManager.levelNumber < 15)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber + 1];
            thanxSound.Play();
        }
        else if (MenuManager.levelNumber > 14)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber - 3];
            thanxSound.Play();
        }

        yield return new WaitForSeconds(2f);

        if (sound)
            gameplaySound.Play();

        yield return new WaitForSeconds(2f);
        for (int i = 0; i < 9; i++)
        {
            sittingCubes[i].SetActive(false);
        }
    }

    //Activating walk animation and making passengers move with splineMove
    void ActiveWalk_1()
    {
        // Must cover the same levels as the list in PassengersInit, because it walks exactly the
        // passengers shown there: indices 0 to 2 for these levels and 0 to 1 otherwise.
        if (MenuManager.levelNumber == 2 || MenuManager.levelNumber == 3 || MenuManager.levelNumber == 6 ||
            MenuManager.levelNumber == 10 || MenuManager.levelNumber == 12 || MenuManager.levelNumber == 13 || MenuManager.levelNumber == 17 ||
            MenuManager.levelNumber == 18 || MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
        {
            for (int i = 0; i < 3; i++)
            {
                passengerAnimators[i].SetBool("Walk", true);
                passengers[i].GetComponent<splineMove>().moveToPath = true;
                passengers[i].GetComponent<splineMove>().StartMove();
            }

        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                passengerAnimators[i].SetBool("Walk", true);
                passengers[i].GetComponent<splineMove>().moveToPath = true;
                passengers[i].GetComponent<splineMove>().StartMove();
            }
        }
    }

    void ActiveWalk_2()
    {
        // Level ranges and counts match the batch PickupPassengers placed, so only passengers
        // already on the path are told to walk.
        if ((MenuManager.levelNumber >= 4 && MenuManager.levelNumber <= 10) || MenuManager.levelNumber == 14 || 
            MenuManager.levelNumber == 15 || MenuManager.levelNumber == 16 || MenuManager.levelNumber == 18)
        {
            for (int i = counter; i < counter + 2; i++)
            {
                passengerAnimators[i].SetBool("Walk", true);
                passengers[i].GetComponent<splineMove>().moveToPath = true;
                passengers[i].GetComponent<splineMove>().StartMove();
            }
        }
        else if(MenuManager.levelNumber == 17 || MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
        {
            for (int i = counter; i < counter + 3; i++)
            {
                passengerAnimators[i].SetBool("Walk", true);
                passengers[i].GetComponent<splineMove>().moveToPath = true;
                passengers[i].GetComponent<splineMove>().StartMove();
            }
        }
    }

    void ActiveWalk_3()
    {
        // Mirrors the third batch from Pick_2Passengers: the last two, the last one, or the last
        // three passengers depending on the level.
        if (MenuManager.levelNumber == 7 || MenuManager.levelNumber == 9)
        {
            for (int i = passengers.Length - 2; i < passengers.Length; i++)
            {
                passengerAnimators[i].SetBool("Walk", true);
                passengers[i].GetComponent<splineMove>().moveToPath = true;
                passengers[i].GetComponent<splineMove>().StartMove();
            }

        }
        else if (MenuManager.levelNumber == 8)
        {
            passengerAnimators[passengers.Length - 1].SetBool("Walk", true);
            passengers[passengers.Length - 1].GetComponent<splineMove>().moveToPath = true;
            passengers[passengers.Length - 1].GetComponent<splineMove>().StartMove();
        }
        else if (MenuManager.levelNumber == 10 || MenuManager.levelNumber == 18 || MenuManager.levelNumber == 19 || MenuManager.levelNumber == 20)
        {
            for (int i = passengers.Length - 3; i < passengers.Length; i++)
            {
                passengerAnimators[i].SetBool("Walk", true);
                passengers[i].GetComponent<splineMove>().moveToPath = true;
                passengers[i].GetComponent<splineMove>().StartMove();
            }
        }
    }

    /// <summary>
    /// First drop: passengers 0 and 1 are shown again and walk their paths in reverse with the exit
    /// animation, then are hidden once the doors have stayed open for 8 seconds.
    /// </summary>
    IEnumerator DropPassengers_1()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        doorOpenSound.Play();
        gameplaySound.Stop();
        // The drop cutscene lasts 6.5 seconds, which is inside the 9.6 seconds the doors are open
        // here.
        StartCoroutine(ChangeDropCam());

        yield return new WaitForSeconds(0.1f);

        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(1f);

        // reverse makes splineMove run the path from its end, and moveToPath is false so the walk
        // starts from the current spline position rather than moving to the path start first.
        for (int i = 0; i < 2; i++)
        {
            passengers[i].SetActive(true);
            passengerAnimators[i].enabled = true;
            passengerAnimators[i].SetBool("Walk", false);
            passengerAnimators[i].SetBool("SittingExit", true);
            passengerAnimators[i].SetBool("WalkBack", true);
            passengers[i].GetComponent<splineMove>().enabled = true;
            passengers[i].GetComponent<splineMove>().reverse = true;
            passengers[i].GetComponent<splineMove>().moveToPath = false;
            passengers[i].GetComponent<splineMove>().StartMove();
        }

        // After 8 seconds the passengers are hidden, not destroyed, so their objects stay in the
        // arrays.
        yield return new WaitForSeconds(8f);

        for (int i = 0; i < 2; i++)
        {
            passengers[i].SetActive(false);
        }

        doorOpenSound.Play();
        yield return new WaitForSeconds(0.5f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        yield return new WaitForSeconds(3f);

        // Next in the station sequence: levelNumber + 2 below level 15 (level 5 uses 7), and
        // levelNumber - 4 from 15 on (level 16 uses 12).
        if (MenuManager.levelNumber < 15)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber + 2];
            thanxSound.Play();
        }

        else if (MenuManager.levelNumber > 14)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber - 4];
            thanxSound.Play();
        }

        yield return new WaitForSeconds(2f);

        if (sound)
            gameplaySound.Play();
    }

    IEnumerator DropPassengers_2()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        doorOpenSound.Play();
        gameplaySound.Stop();
        StartCoroutine(ChangeDropCam());

        yield return new WaitForSeconds(0.1f);

        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(1f);
        // Fixed indices 2 and 3 are dropped, the pair placed at the first pickup when counter is
        // 2.
        for (int i = 2; i < 4; i++)
        {
            passengers[i].SetActive(true);
            passengerAnimators[i].enabled = true;
            passengerAnimators[i].SetBool("Walk", false);
            passengerAnimators[i].SetBool("SittingExit", true);
            passengerAnimators[i].SetBool("WalkBack", true);
            passengers[i].GetComponent<splineMove>().enabled = true;
            passengers[i].GetComponent<splineMove>().reverse = true;
            passengers[i].GetComponent<splineMove>().moveToPath = false;
            passengers[i].GetComponent<splineMove>().StartMove();
        }

        yield return new WaitForSeconds(8f);

        for (int i = 2; i < 4; i++)
        {
            passengers[i].SetActive(false);
        }

        doorOpenSound.Play();
        yield return new WaitForSeconds(0.5f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        yield return new WaitForSeconds(3f);

        if (MenuManager.levelNumber < 15)
        {
            // levelNumber + 3 below level 15 (level 5 uses 8), and levelNumber - 5 from 15 on
            // (level 16 uses 11).
            thanxSound.clip = stationNames[MenuManager.levelNumber + 3];
            thanxSound.Play();
        }

        else if (MenuManager.levelNumber > 14)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber - 5];
            thanxSound.Play();
        }

        yield return new WaitForSeconds(2f);

        if (sound)
            gameplaySound.Play();
    }

    IEnumerator DropPassengers_3()
    {
        // Same drop sequence, except the camera cutscene starts before the bus is frozen; the
        // effect is the same because no yield comes between them.
        StartCoroutine(ChangeDropCam());

        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        doorOpenSound.Play();

        gameplaySound.Stop();

        yield return new WaitForSeconds(0.1f);

        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(1f);

        // The last two passengers in the array step off; for six passengers that is 4 and 5.
        for (int i = passengers.Length - 2; i < passengers.Length; i++)
        {
            passengers[i].SetActive(true);
            passengerAnimators[i].enabled = true;
            passengerAnimators[i].SetBool("Walk", false);
            passengerAnimators[i].SetBool("SittingExit", true);
            passengerAnimators[i].SetBool("WalkBack", true);
            passengers[i].GetComponent<splineMove>().enabled = true;
            passengers[i].GetComponent<splineMove>().reverse = true;
            passengers[i].GetComponent<splineMove>().moveToPath = false;
            passengers[i].GetComponent<splineMove>().StartMove();
        }

        yield return new WaitForSeconds(8f);

        for (int i = passengers.Length - 2; i < passengers.Length; i++)
        {
            passengers[i].SetActive(false);
        }

        doorOpenSound.Play();
        yield return new WaitForSeconds(0.5f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        yield return new WaitForSeconds(3f);

        if (MenuManager.levelNumber < 15)
        {
            // levelNumber + 4 below level 15, and levelNumber - 6 from 15 on; level 16 uses clip
            // 10.
            thanxSound.clip = stationNames[MenuManager.levelNumber + 4];
            thanxSound.Play();
        }
        else if (MenuManager.levelNumber > 14)
        {
            thanxSound.clip = stationNames[MenuManager.levelNumber - 6];
            thanxSound.Play();
        }

        yield return new WaitForSeconds(2f);
        if (sound)
            gameplaySound.Play();
    }

    /// <summary>
    /// Final drop passenger and level completion
    /// </summary>
    IEnumerator DropPassengers_Final()
    {
        // The last drop lets passengers 0 and 1 off and then calls LevelComplete. Unlike the other
        // drops, it does not stop the music or play a station clip.
        StartCoroutine(ChangeDropCam());

        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        doorOpenSound.Play();

        yield return new WaitForSeconds(0.1f);

        doorFront.SetBool("DoorOpen", true);
        doorFront.SetBool("DoorClose", false);
        doorBack.SetBool("DoorOpen", true);
        doorBack.SetBool("DoorClose", false);
        bus.SetBool("Down", true);
        bus.SetBool("Up", false);

        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 2; i++)
        {
            passengers[i].SetActive(true);
            passengerAnimators[i].enabled = true;
            passengerAnimators[i].SetBool("Walk", false);
            passengerAnimators[i].SetBool("SittingExit", true);
            passengerAnimators[i].SetBool("WalkBack", true);
            passengers[i].GetComponent<splineMove>().enabled = true;
            passengers[i].GetComponent<splineMove>().reverse = true;
            passengers[i].GetComponent<splineMove>().moveToPath = false;
            passengers[i].GetComponent<splineMove>().StartMove();
        }

        // After 7 seconds the doors close and completion starts at once. The bus Rigidbody stays
        // kinematic, and LevelComplete sets it again.
        yield return new WaitForSeconds(7f);

        doorFront.SetBool("DoorClose", true);
        doorFront.SetBool("DoorOpen", false);
        doorBack.SetBool("DoorClose", true);
        doorBack.SetBool("DoorOpen", false);
        bus.SetBool("Down", false);
        bus.SetBool("Up", true);

        StartCoroutine(LevelComplete());
    }

    /// <summary>
    /// Ends the level. It returns to the main camera and starts its orbit, plays the saved thanks
    /// clip, stops the Timer, saves progress, shows the complete panel after 3 seconds, then mutes
    /// audio and shows an ad.
    /// </summary>
    IEnumerator LevelComplete()
    {
        otherCamera.SetActive(false);
        mainCamera.SetActive(true);
        rotateCamera = true;

        gameplaySound.Stop();

        thanxSound.clip = thanksClip;
        thanxSound.Play();

        // Timer reads these statics; this code sets GameOverChecker to 2 and stop to true when the
        // level ends.
        Timer.GameOverChecker = 2;
        Timer.stop = true;

        // The city unlock count goes up only when the current level is at or beyond the saved
        // value and is level 10 or lower. For example, a saved 3 and level 3 gives 4, while
        // replaying level 2 leaves 3.
        if(MenuManager.levelNumber >= PlayerPrefs.GetInt("UnLockedLevelsCity") && MenuManager.levelNumber <= 10)
            PlayerPrefs.SetInt("UnLockedLevelsCity", PlayerPrefs.GetInt("UnLockedLevelsCity") + 1);

        // The off-road count uses the same rule with no upper level limit, so both keys can rise
        // on the same completion.
        if (MenuManager.levelNumber >= PlayerPrefs.GetInt("UnLockedLevelsOffroad"))
            PlayerPrefs.SetInt("UnLockedLevelsOffroad", PlayerPrefs.GetInt("UnLockedLevelsOffroad") + 1);

        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(3f);

        gameplayPanel.SetActive(false);
        completePanel.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        // All audio is muted before the ad. Nothing in this method turns the volume back on.
        AudioListener.volume = 0f;
        // Ad sources are tried in a fixed order and only the first one that reports ready is
        // shown; if none is ready, no ad appears. The second source preloads its next interstitial
        // right after showing one.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (AppLovin.IsPreloadedInterstitialVideo())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        else if (HZInterstitialAd.IsAvailable())
            HZInterstitialAd.Show();
        else if (HZVideoAd.IsAvailable())
            HZVideoAd.Show();
    }
    #endregion
}
