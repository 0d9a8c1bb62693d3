/*
 * Spawns four vehicles for the main menu, one at each of the first four spawn points, and moves
 * each forward along its own facing every frame.
 */
using UnityEngine;

public class MainMenuVehicles : MonoBehaviour {

	/// <summary>
	/// Both arrays need at least four entries. Vehicle i spawns at spawn point i.
	/// </summary>
	public GameObject[] spawnPoints;
	public GameObject[] vehicles;
	
	GameObject newVehicle;
	GameObject newVehicle1;
	GameObject newVehicle2;
	GameObject newVehicle3;

	// Use this for initialization
	void Start () {
		Vector3 position1 = spawnPoints[0].transform.position;
		Vector3 position2 = spawnPoints[1].transform.position;
		Vector3 position3 = spawnPoints[2].transform.position;
		Vector3 position4 = spawnPoints[3].transform.position;

		// A yaw of 90 points a vehicle's forward along +x and -90 along -x, so the vehicles drive
		// in opposite directions.
		newVehicle = (GameObject)Instantiate(vehicles[0], position1,  Quaternion.Euler(0,90,0));
		newVehicle1 = (GameObject)Instantiate(vehicles[1], position2,  Quaternion.Euler(0, -90,0));
		newVehicle2 = (GameObject)Instantiate(vehicles[2], position3,  Quaternion.Euler(0,-90,0));
		newVehicle3 = (GameObject)Instantiate(vehicles[3], position4,  Quaternion.Euler(0,90,0));
	}
	
	// Update is called once per frame
	void Update () {
		newVehicle.SetActive(true);
		// Translate moves along the vehicle's local z by a fixed 0.08 units per frame, so the
		// on-screen speed follows the frame rate.
		newVehicle.transform.Translate(0,0,0.08f);

		newVehicle1.SetActive(true);
		newVehicle1.transform.Translate(0,0,0.08f);

		newVehicle2.SetActive(true);
		newVehicle2.transform.Translate(0,0,0.08f);

		newVehicle3.SetActive(true);
		newVehicle3.transform.Translate(0,0,0.08f);
	}
}
