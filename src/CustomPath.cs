/*
 * Moves this object each frame along the world positions of pathObject's children, read once at
 * start in child order.
 */
using UnityEngine;

public class CustomPath : MonoBehaviour {

    public Vector3[] paths;

    float t = 0f;

    public GameObject pathObject;
	// Use this for initialization
	void Start () {
        paths = new Vector3[pathObject.transform.childCount];
        for (int i = 0; i < pathObject.transform.childCount; i++)
        {
            Debug.Log(pathObject.transform.GetChild(i).position);
            paths[i] = pathObject.transform.GetChild(i).position;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // t passes by reference, so each frame resumes where the last ended.
        transform.position = Spline.MoveOnPath(paths, transform.position, ref t, 40, 100, EasingType.Linear, false, false);
	}
}
