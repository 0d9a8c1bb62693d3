using UnityEngine;

public class MissileLauncherCarriers : MonoBehaviour {
	private MissileLauncher missileLauncher;

	// Use this for initialization
	void Start () {
		missileLauncher = transform.root.GetComponent<MissileLauncher>();
	}

	/// <summary>
	/// Forwards the hit to the MissileLauncher on the root object. The int damage becomes a float.
	/// </summary>
	public void Hit(int h)
	{
		missileLauncher.Hit(h);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
