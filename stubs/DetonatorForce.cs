// Replacement for the Detonator add-on's force part: when the explosion starts, pushes each
// non-kinematic Rigidbody within radius away, harder with more power and nearer the centre.
using UnityEngine;

public class DetonatorForce : MonoBehaviour
{
	public float power = 1000;
	public float radius = 5;

	void Start()
	{
		if (power <= 0 || radius <= 0) return;
		foreach (Rigidbody body in FindObjectsOfType(typeof(Rigidbody)))
		{
			Vector3 away = body.transform.position - transform.position;
			if (!body.isKinematic && away.magnitude <= radius)
				body.AddForce(away.normalized * power * (1 - away.magnitude / radius));
		}
	}
}
