using UnityEngine;
using System.Collections;


/*
 * This Bullet Class is parent class for Bullets fired from FPS firing. 
 * Object of this class is attached on the bullet prefeb.
 * In this class, bullet will accelerate towards the target enemy. This 
 * acceleration is increasing with the increment of 0.5 on each FixedUpdate Function.
 * 
*/
public class Bullet : MonoBehaviour {
	
	Camera cam;							//Bullet Camera,in its form of children							
	GameObject targetEnemy;				//Use to store gameObject variable
	bool isDestroyMe =false;			//Use to set flag to destroy this object
	AudioSource audio_fire;				//Use to store Audio clip assiociated with COllision Detected
	AudioClip sound_headHit;			//Use to store Audio clip assiociated with COllision Detected
	GameObject headHit;					// Stores reference of HeadHit text
	Quaternion bulletPreviousRotation;
	Component []components;				//Use to store list of MeshRenderer Components
	int totalComponents;				//Use to track total iterations in this list
	public GameObject  bulletBloodImpactAudio;	// Use to store Audio clip object for bullet impact
	public GameObject  enemyDeathAudio;  		// Use to store Audio clip object for enemy death
	public GameObject  enemyCarJeep;  			// Use to store Audio clip object
	float speed = 2f;							// Use to store bullet initial speed
	Camera Playercam;							// Use to store the Main Player Camera object
	FPS player;									// Use to store reference of FPS script class
	RaycastHit hit;								// Use to store raycasthit result on collision detected

	void Start () {
		// Child index 1 is taken as the bullet camera; showCamera also activates child 2, so the
		// prefab's child order must stay fixed.
		cam = transform.GetChild(1).GetComponent<Camera>();
		sound_headHit = (AudioClip)Resources.Load("Sound/head hit", typeof(AudioClip));
		
		// The source is added at runtime, so the prefab needs no AudioSource of its own for this
		// clip.
		audio_fire = gameObject.AddComponent<AudioSource>(); 
		audio_fire.clip = sound_headHit;
		audio_fire.playOnAwake =false;
		audio_fire.Stop();
		audio_fire.loop = false;
		audio_fire.volume = 1;
		audio_fire.rolloffMode =AudioRolloffMode.Linear;

	}
	//This function use to acceeerate bullet towards the target.
	void FixedUpdate(){
		
		if(!isDestroyMe && targetEnemy) {
			
			// Re-aiming every physics step makes the bullet home on a moving target instead of
			// flying straight.
			transform.LookAt(targetEnemy.transform);
			
			// While paused or after game over the velocity is zeroed, and speed does not grow, so
			// the bullet resumes at the speed it had.
			if(GameConstants.isGamePaused ||GameConstants.isGameOver )
			{
				rigidbody.velocity = transform.TransformDirection (new Vector3 (0, 0, 0));
			}
			else
			{
				rigidbody.velocity = transform.TransformDirection (new Vector3 (0, 0, speed));
				
				// Speed grows by 0.5 per physics step: starting at 2, after 10 steps it is 7,
				// after 100 steps 52.
				speed = speed + 0.5f; 
				// The forward ray catches the hit before a fast bullet passes through a thin
				// collider within one step.
				if(Physics.Raycast(transform.position,transform.TransformDirection(Vector3.forward),out hit))
				{
					// Truncating to int means any hit under 2 units counts as distance 0 or 1 and
					// triggers the collision.
					if((int)hit.distance <=1 && isDestroyMe ==false)
					{
						CollisionDetected();
					}
				}
			}
		}
	}

	// This function is set camera to show viewing bullet's target object
	public void showCamera()
	{
		transform.GetChild(2).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(true);
		// Rotation is saved here so the hit view can restore the bullet's flight direction later.
		bulletPreviousRotation =transform.rotation;
	}
	// This function is used by bullet to fetch its target enemy passed by player
	public void setTargetObject(GameObject obj)
	{
		targetEnemy = obj;		
		player=GameObject.Find(GameConstants.SelectedWeaponName).GetComponent<FPS>();
		Playercam = player.playerCamera.transform.GetComponent<Camera>();		

	}
	// This function call on collisoon detected with a target. It changes state of bullet and call respective
	// animation associated with target.
	void CollisionDetected()			
	{
		// Set first so neither the raycast nor OnCollisionEnter can run this handler a second
		// time.
		isDestroyMe =true;	
		audio.PlayOneShot(sound_headHit);
		
		// Kinematic stops physics from moving the bullet further, so the camera view stays still.
		rigidbody.isKinematic=true;
	
		if(targetEnemy)
		{
			
			
			transform.LookAt(targetEnemy.transform);
			// The rotation from showCamera replaces the LookAt result, then the bullet steps back
			// and turns 180 degrees to face where it came from.
			transform.rotation=bulletPreviousRotation;
			transform.Translate(0,-1,-1);
			transform.Rotate(0,180,0);		

			
			// The target is a child collider; Enemy, EnemyFiring and the animation sit on its
			// parent.
			Enemy ob = targetEnemy.transform.parent.GetComponent<Enemy>();

			targetEnemy.transform.parent.GetComponent<EnemyFiring>().FiringTime.Stop();
			targetEnemy.transform.parent.GetComponent<EnemyFiring>().enemyFireTime.Stop();
			targetEnemy.transform.parent.GetChild(0).GetComponent<Animation>().Stop();
			
			
			// Firing timers and animation are stopped before HitMe so the death animation is not
			// overridden.
			ob.HitMe();
			bulletBloodImpactAudio.audio.Play();
			enemyDeathAudio.audio.Play();			
			GameObject dummyParticle = (GameObject)Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), targetEnemy.transform.position, Quaternion.identity);

			dummyParticle.transform.GetChild(0).GetComponent<ParticleSystem>().playbackSpeed =0.2f;
			dummyParticle.transform.LookAt (transform);
			dummyParticle.particleSystem.Play();
			// The blood effect is removed after 9 seconds; at playback speed 0.2 it runs five
			// times slower.
			Destroy(dummyParticle,9);
			
			headHit=GameObject.Find("HeadshotText");
			
		    // The headshot text is faded out instantly, raised 2 units over 3 seconds, and the
		    // second fade brings it back to full alpha.
		    iTween.FadeTo(headHit, iTween.Hash("alpha", 0, "amount",1));
			iTween.MoveTo(headHit,
							  iTween.Hash(
					  			"delay",0.1f,
								"y",headHit.transform.position.y+2f,
								"time",3
				                )
						);                 
    		iTween.FadeTo(headHit, iTween.Hash("delay",0f,"alpha", 1, "amount",0));
			
			GameConstants.isSlowMotionBullet = false;
		}
		
		// Child 2 and every mesh are destroyed to hide the bullet, while this object and its
		// camera stay alive for the view.
		Destroy(transform.GetChild(2).gameObject);
		components =transform.GetComponentsInChildren<MeshRenderer>();
		totalComponents =components.Length;
		for(int i=0;i< totalComponents;i++)
		{
			Destroy(components[i].gameObject);
		}
		// At game end the camera stays on the kill for 2 seconds before the mission success call;
		// otherwise control returns to the player after 1 second.
		if(player.isGameEnd)
		{
			
			StartCoroutine (EnableFiring ());
			// The camera is pulled back 40 units along its own axis and then aimed at the target.
			cam.transform.Translate (0, 0, -40);
			cam.transform.Rotate (0, 0, 0);
			if(targetEnemy)
				cam.transform.LookAt (targetEnemy.transform);
		}
		else if(player.isGameEnd==false)
		{
			
			cam.transform.Translate (0, 0, -40);
			cam.transform.Rotate (0, 0, 0);
			if(targetEnemy)
				cam.transform.LookAt (targetEnemy.transform);
			StartCoroutine(waitForMainPlayer());
		}
		
	}

	void OnCollisionEnter (Collision collision){
		
		// Only colliders tagged EnemyCollider count; other contacts are ignored.
		if(isDestroyMe ==false && collision.collider.tag=="EnemyCollider") 
		{			
			CollisionDetected();
			
		}
		else if(isDestroyMe ==false)				
		{
			
			
		}	
	}
	IEnumerator waitForMainPlayer()
	{
		
		yield return new WaitForSeconds(1);
		// The bullet camera is turned off before the player camera comes back, so only one view
		// renders.
		cam.enabled =false;		
		player.SetFireEnable(true);
		Playercam.enabled = true;	
	}
	
	IEnumerator EnableFiring()
	{
		
		yield return new WaitForSeconds(2);
		
		if(player)
		{
			player.SetFireEnable (true);
			player.MissionSuccessfull();
		}
		
		// In this path the bullet object is destroyed after the success call.
		Destroy (transform.gameObject);
	}
}
