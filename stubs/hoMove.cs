// Replacement for the hoMove add-on: moves its object along waypoints at speed (units per
// second), playing walkAnim, waiting StopAtPoint[i] seconds at waypoint i, stopping at the last.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints = new Transform[0];
	public float speed = 5;
	public float[] StopAtPoint = new float[0];
	public AnimationClip walkAnim;
	int next;
	float waitUntil;
	bool stopped;

	public void Stop() { stopped = true; }
	public void ChangeSpeed(float value) { speed = value; }

	void Update()
	{
		if (stopped || next >= waypoints.Length || Time.time < waitUntil) return;
		Vector3 goal = waypoints[next].position;
		transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
		Animation[] anims = GetComponentsInChildren<Animation>();
		if (walkAnim != null && anims.Length > 0) anims[0].Play(walkAnim.name);
		if (transform.position != goal) return;
		if (next < StopAtPoint.Length) waitUntil = Time.time + StopAtPoint[next];
		next++;
	}
}
