/*
 * Spawns one copy of each prefab in Persons at the child of personPoints with the same index. For
 * four named levels, it then turns the first two spawns to fixed yaw angles. personPoints needs at
 * least as many children as Persons has entries.
 */
using UnityEngine;

public class PersonAreaManager : MonoBehaviour
{

	public GameObject personAreas;
	
	public GameObject personPoints;
	
	private GameObject spawnPoint;
	
	public GameObject[] Persons;
	
	
	void Start ()
	{
		for (int i = 0; i < Persons.Length; i++)
		{
			spawnPoint = personPoints.transform.GetChild(i).gameObject;
			Vector3 pos = spawnPoint.transform.position;
			{
				GameObject tempObj;
				tempObj = (GameObject)Instantiate(Persons[i], pos, Quaternion.identity);
				// Activating the spawned copy makes it appear even if the prefab was saved
				// inactive.
				tempObj.SetActive(true);

				// Angles are yaw in degrees around Y. Other levels, and indexes above 1, keep the
				// identity rotation.
				if (Application.loadedLevelName == "Level5")
				{
					if (i == 0)
						tempObj.transform.rotation = Quaternion.Euler(0, -80, 0);
					if (i == 1)
						tempObj.transform.rotation = Quaternion.Euler(0, -115, 0);
				}
				if (Application.loadedLevelName == "Level8")
				{
					if (i == 0)
						tempObj.transform.rotation = Quaternion.Euler(0, 95, 0);
					if (i == 1)
						tempObj.transform.rotation = Quaternion.Euler(0, 95, 0);
				}
				if (Application.loadedLevelName == "Level9")
				{
					if (i == 0)
						tempObj.transform.rotation = Quaternion.Euler(0, 200, 0);
					if (i == 1)
						tempObj.transform.rotation = Quaternion.Euler(0, 250, 0);
				}
				if (Application.loadedLevelName == "Level10")
				{
					if (i == 0)
						tempObj.transform.rotation = Quaternion.Euler(0, 200, 0);
					if (i == 1)
						tempObj.transform.rotation = Quaternion.Euler(0, 250, 0);
				}
			}
		}
	}
	
	
	void Update () {
	
	}
}
