using UnityEngine;

/// <summary>
/// Beside Enemy: enemyFireTime fires a shot each period (the Enemy's fireRate) once Enemy starts
/// it; FiringTime runs for the length of a shot.
/// </summary>
public class EnemyFiring : MonoBehaviour {

	public Timer enemyFireTime;
	public Timer FiringTime;
	public float firingDuration = 1f;		// length of one shot

	void Start () {
		enemyFireTime = CreateTimer(GetComponent<Enemy>().fireRate);
		FiringTime = CreateTimer(firingDuration);
	}

	void Update () {
		if (enemyFireTime.Toggle())
		{
			transform.GetChild(0).animation.Play("Firing");
			if (audio)
				audio.Play();
			FiringTime.StartTimer();
		}
		if (FiringTime.Toggle())
			FiringTime.Stop();
	}

	private Timer CreateTimer(float delay_)
	{
		GameObject obj = (GameObject)Instantiate(GameObject.FindGameObjectWithTag("Timer"), Vector3.zero, Quaternion.identity);
		Timer t = (Timer)obj.GetComponent("Timer");
		t.SetTimeDuration(delay_);
		return t;
	}
}
