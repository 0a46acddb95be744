/*
 * Turns a walking character into a seated one when it reaches this seat. When a listed character's
 * collider enters this object's trigger, the seat object and the walker are both deactivated and a
 * pre-placed seated figure is shown instead. The character's name picks that figure by a fixed
 * index into passengers, so the array order and the switch cases must stay in step.
 */
using UnityEngine;



public class PassengerSitting : MonoBehaviour
{
    /// <summary>
    /// Seated figures are assigned in the Inspector, and the case order in OnTriggerEnter sets what
    /// each slot means. Civilian_Male01 uses index 16, so the array needs at least 17 entries or
    /// that case throws an IndexOutOfRangeException when reached.
    /// </summary>
    public GameObject[] passengers;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this when another collider enters this object's trigger. On a match the seat
    /// deactivates itself, and an inactive object's trigger raises no further events, so each seat
    /// takes at most one character.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        // Matching is on the exact GameObject name, so a renamed or instantiated copy (which gets
        // a "(Clone)" suffix) falls through and is ignored.
        // Names not listed here change nothing: the seat stays active and the character keeps
        // walking.
        switch (coll.gameObject.name)
        {
            // Deactivating this object does not stop the running method, so the walker is still
            // hidden and the seated figure shown within the same call. Every case below follows
            // these same three steps with its own index.
            case "Model_M_Salesman_01":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[0].SetActive(true);
                break;
            case "Security_officer_Male01":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[1].SetActive(true);
                break;
            case "Civilian_Female02":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[2].SetActive(true);
                break;
            case "Female_Parabole_A":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[3].SetActive(true);
                break;
            case "Civilian_Male04":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[4].SetActive(true);
                break;
            case "Girl_Parabole_A":
                // The two deactivations are swapped here, which changes nothing visible because
                // both happen before the seated figure is activated.
                coll.gameObject.SetActive(false);
                this.gameObject.SetActive(false);
                passengers[5].SetActive(true);
                break;
            case "Civilian_Male03":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[6].SetActive(true);
                break;
            case "NewsReader":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[7].SetActive(true);
                break;
            case "Boy_Parabole_A":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[8].SetActive(true);
                break;
            case "Civilian_Mother":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[9].SetActive(true);
                break;
            case "Civilian_Female01":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[10].SetActive(true);
                break;
            case "Civilian_Father":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[11].SetActive(true);
                break;
            case "Model_Girl":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[12].SetActive(true);
                break;
            case "Civilian_Janitor":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[13].SetActive(true);
                break;
            case "Male_Parabole_A":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[14].SetActive(true);
                break;
            case "Model_Boy":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[15].SetActive(true);
                break;
            case "Civilian_Male01":
                this.gameObject.SetActive(false);
                coll.gameObject.SetActive(false);
                passengers[16].SetActive(true);
                break;
        }
    }
}
