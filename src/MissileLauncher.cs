/*
 * Runs an enemy launcher through a repeating cycle driven by three Timer objects. First it waits
 * on fireStartTimer, then shows the warning sign for warningTime. After that it fires missiles
 * from random launchers every delayInEachLaunch until numberOfMissileLaunchAtOnce is reached, then
 * starts fireStartTimer again. The target is the object named GameConstants.SelectedWeaponName.
 * Hit lowers health and shrinks the life bar. At zero health it releases the listed rigidbodies,
 * spawns an explosion, destroys its timers and removes itself after 6 s.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour {

	public GameObject[] ObjectsTobeDestroyed;
	public GameObject[] MissileLaunchers;

	public float fireStartTime = 3.0f;
	public float warningTime = 3.0f;
	/// <summary>
	/// Compared with launchTimer.GetToggleCount(), so with 2 the burst ends once the count reaches
	/// 2.
	/// </summary>
	public float numberOfMissileLaunchAtOnce= 2.0f;
	public float delayInEachLaunch = 2.0f;
	public GameObject Prefab_Missile;
	public Transform lookAtTarget ;
	public float totalHealth = 20f;

	/// <summary>
	/// Set when the first warning ends and never cleared, so the body keeps tracking the target
	/// through every later cycle.
	/// </summary>
	private bool isLookAtTarget;

	private Timer warningTimer;
	private Timer fireStartTimer ;
	private Timer launchTimer;

	public GameObject warningSignObject;
	public float LifebarOffset ;
	public float healthOffset = 3;

	private bool isFiring;
	private bool isStartedFiring;
	private GameObject newMissile;

	public Transform BodyObject;
	public Transform ExplosionPrefab;
	public bool isDestroyed;

	public GameObject LifebarBackObject;
	private Transform LifeBarObject;

	// Use this for initialization
	void Start () {

		fireStartTimer = CreateTimer(fireStartTime);
		warningTimer = CreateTimer(warningTime);
		launchTimer = CreateTimer(delayInEachLaunch);

		warningSignObject.SetActive(false);

		fireStartTimer.StartTimer();

		if(GameObject.Find (GameConstants.SelectedWeaponName) != null)
		{
			lookAtTarget = GameObject.Find (GameConstants.SelectedWeaponName).transform; 
		}

		LifeBarObject = LifebarBackObject.transform.GetChild(0).transform;

		// Objects on layer 9 stop colliding with each other.
		Physics.IgnoreLayerCollision(9,9, true);

		// The share of the life bar's x scale removed per health point. With totalHealth 20 that
		// share is 0.05, so a bar at scale 1 reaches 0 as health reaches 0.
		LifebarOffset = 1f / totalHealth;

	}
	
	// Update is called once per frame
	void Update () {

		// Aiming, stage changes and launching all halt in these states.
		if(GameConstants.isGameOver || GameConstants.isGamePaused || isDestroyed)
		{
			return;
		}

		// The target may not exist yet at Start. It is looked up again each frame, and nothing
		// below runs until it is found.
		if(lookAtTarget == null)
		{
			GameObject target = GameObject.Find (GameConstants.SelectedWeaponName);
			if(target == null)
			{
				return;
			}
			lookAtTarget = target.transform; 
		}

		if(lookAtTarget != null)
		{
			LifebarBackObject.transform.LookAt(lookAtTarget);
		}

		if(fireStartTimer.Toggle ())
		{
			fireStartTimer.Stop();
			warningTimer.StartTimer();

			warningSignObject.SetActive(true);
		}

		//warning timer
		if(warningTimer.Toggle())
		{
			warningTimer.Stop();
			launchTimer.StartTimer();


			warningSignObject.SetActive(false);
			isLookAtTarget = true;
		}


		//look at target
		if(isLookAtTarget)
		{
			// Uses the body's own height for the target point, so the body only turns around the
			// vertical axis and never tilts.
			Vector3 _direction = new Vector3(lookAtTarget.transform.position.x, BodyObject.transform.position.y, lookAtTarget.transform.position.z);
			Quaternion rotation = Quaternion.LookRotation(_direction - BodyObject.transform.position);
			// Slerp with deltaTime * 2 covers a fraction of the remaining angle each frame, so the
			// turn slows as it nears the target.
			BodyObject.transform.rotation = Quaternion.Slerp (BodyObject.transform.rotation, rotation, Time.deltaTime * 2);

			for (int i=0; i<MissileLaunchers.Length; i++) 
			{
				// Launchers aim at the target's parent, so lookAtTarget must have a parent. Unlike
				// the body, launchers also pitch.
				rotation = Quaternion.LookRotation(lookAtTarget.transform.parent.position - MissileLaunchers[i].transform.position);
				MissileLaunchers[i].transform.rotation = Quaternion.Slerp (MissileLaunchers[i].transform.rotation, rotation, Time.deltaTime * 2);
			}
		}

		//launch timer
		if(launchTimer.Toggle())
		{
			// Random.Range with ints excludes the upper bound, so the index stays within 0 to
			// Length-1. The missile starts with that launcher's current aim.
			int launcherNum = Random.Range(0, MissileLaunchers.Length);
			newMissile = (GameObject)Instantiate(Prefab_Missile, MissileLaunchers[launcherNum].transform.position, MissileLaunchers[launcherNum].transform.rotation);
			newMissile.SetActive(true);
			newMissile.GetComponent<LauncherMissile>().StartIgnition();

			if(launchTimer.GetToggleCount() >= numberOfMissileLaunchAtOnce)
			{
				launchTimer.Stop();
				// Restarts the cycle, so the next burst comes after another wait and warning.
				fireStartTimer.StartTimer();
			}
		}
	}

	/// <summary>
	/// Hits after destruction are ignored. A hit of 4 against 20 total health removes 4 × 0.05 =
	/// 0.2 from the life bar's x scale.
	/// </summary>
	public void Hit(float hitOffset)
	{
		//reduce health
		if(!isDestroyed)
		{
			totalHealth -= hitOffset;

			LifeBarObject.localScale = new Vector3(LifeBarObject.localScale.x - (LifebarOffset * hitOffset) , LifeBarObject.localScale.y, LifeBarObject.localScale.z);


			if(totalHealth <= 0)
			{
				for (int i=0; i<ObjectsTobeDestroyed.Length; i++) 
				{
					// Removing the constraints lets these parts move freely under the explosion
					// and physics.
					ObjectsTobeDestroyed[i].rigidbody.constraints = RigidbodyConstraints.None;
				}
				
				
				//explosion
				GameObject obj = (GameObject)Instantiate(ExplosionPrefab.gameObject,transform.position, Quaternion.identity);
				obj.SetActive(true);
				obj.GetComponent<DetonatorForce>().power = 1000f;
				obj.GetComponent<DetonatorForce>().radius = 5f;
				Destroy(obj.gameObject, 8f);


				fireStartTimer.Stop();
				warningTimer.Stop();
				launchTimer.Stop();
				// The timers are separate cloned objects from CreateTimer, so they have to be
				// destroyed on their own.
				Destroy(fireStartTimer.gameObject);
				Destroy(warningTimer.gameObject);
				Destroy(launchTimer.gameObject);

				LifebarBackObject.SetActive(false);

				isDestroyed = true;

				// The explosion is a separate object with its own 8 s lifetime, so removing the
				// launcher after 6 s does not cut it short.
				Destroy (transform.gameObject, 6f);
			}

		}
	}

	/// <summary>
	/// Clones an object tagged Timer that must already be in the scene, so each launcher gets its
	/// own three timers.
	/// </summary>
	private Timer CreateTimer(float delay_)
	{
		GameObject timerContainer =  GameObject.FindGameObjectWithTag("Timer");
		GameObject obj = (GameObject)Instantiate(timerContainer, Vector3.zero,Quaternion.identity);
		Timer t = (Timer)obj.GetComponent("Timer");
		t.SetTimeDuration(delay_);


		return t;
	}

}
