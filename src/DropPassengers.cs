/*
 * Deactivates this object when another collider entering its trigger belongs to a GameObject with
 * one of sixteen exact names. A collider with any other name leaves it active.
 */
using UnityEngine;

public class DropPassengers : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// The match is on the exact GameObject name. An instance whose name gained the "(Clone)"
	/// suffix from Instantiate, or was renamed, falls through the switch and does nothing.
	/// </summary>
	private void OnTriggerEnter(Collider coll){
		
		// Every case does the same thing. Once this object is inactive it receives no further
		// trigger events unless something reactivates it.
		switch (coll.gameObject.name) {
		case "Model_M_Salesman_01":
			this.gameObject.SetActive (false);
			break;
		case "Security_officer_Male01":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Female02":
			this.gameObject.SetActive (false);
			break;
		case "Female_Parabole_A":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Male04":
			this.gameObject.SetActive (false);
			break;
		case "Girl_Parabole_A":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Male03":
			this.gameObject.SetActive (false);
			break;
		case "NewsReader":
			this.gameObject.SetActive (false);
			break;
		case "Boy_Parabole_A":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Mother":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Female01":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Father":
			this.gameObject.SetActive (false);
			break;
		case "Model_Girl":
			this.gameObject.SetActive (false);
			break;
		case "Civilian_Janitor":
			this.gameObject.SetActive (false);
			break;
		case "Male_Parabole_A":
			this.gameObject.SetActive (false);
			break;
		case "Model_Boy":
			this.gameObject.SetActive (false);
			break;
		}
	}
}
