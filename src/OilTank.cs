using UnityEngine;

public class OilTank : MonoBehaviour {
	private int damage = 0;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Returns true only on the third call. Every later call returns false.
	/// </summary>
	public bool DoDamage()
	{
		damage++;
		if (damage == 3)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
