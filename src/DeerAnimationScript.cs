/*
 * Caches the parent's Enemy component; the animation event handler does nothing.
 */
using UnityEngine;

public class DeerAnimationScript : MonoBehaviour {

	Enemy deer;
	// Use this for initialization
	void Start () {
		deer = transform.parent.GetComponent<Enemy>();
	}

    public void DeerAnimationEvent(int animIndex)
    {
	}
}
