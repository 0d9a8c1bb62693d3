using UnityEngine;

public class DeerAnimator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Kinematic means physics forces never move the deer; only scripts do.
		gameObject.rigidbody.isKinematic=true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
