/*
 * Homing missile. After setTargetObject gives it a target, each frame it turns toward that target
 * and sets its rigidbody velocity forward at speed, or to zero while the game is paused or over.
 * Its first hit on a collider tagged PlayerCollider shakes the player if setPlayer was called. It
 * then plays an explosion sound, sends HitMe to the target's root, spawns a detonator and destroys
 * itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	
	private float speed = 25f;
	private Camera cam;
	private GameObject targetEnemy;
	private bool isDestroyMe;
	private AudioSource audio_fire;
	private AudioClip sound_explosion;
	private FPS player;

	public GameObject prefab_detonator;
	public GameObject smoke_trail;

	// Use this for initialization
	void Start () {

		// Needs at least two children, because the camera is read from the second one.
		cam = transform.GetChild(1).GetComponent<Camera>();
		sound_explosion = (AudioClip)Resources.Load("Sound/NearExplosionA", typeof(AudioClip));
		
		audio_fire =  gameObject.AddComponent<AudioSource>();
		audio_fire.clip = sound_explosion;
		audio_fire.playOnAwake = false;
		audio_fire.Stop();
		audio_fire.loop = false;
		audio_fire.volume = 1;
		audio_fire.rolloffMode = AudioRolloffMode.Linear;
		audio_fire.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if (!isDestroyMe) 
		{
			if(targetEnemy)
			{
				transform.LookAt(targetEnemy.transform);
				
				if(GameConstants.isGamePaused || GameConstants.isGameOver)
				{
					// A zero vector stays zero in any direction, so the missile stops moving
					// instead of drifting.
					rigidbody.velocity = transform.TransformDirection(new Vector3(0, 0, 0));
				}
				else
				{
					rigidbody.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
				}
			}
		}
	}


	//function is used to set the target object to be destroyed by missile
	public void setTargetObject(GameObject obj)
	{
		// Stores the parent of the object passed in, so obj must have a parent. HitMe is later
		// sent to the root above it.
		targetEnemy = obj.transform.parent.gameObject;
		// Physics drives the missile only once it has a target.
		rigidbody.isKinematic = false;

		if (smoke_trail) 
		{
			smoke_trail.SetActive(true);
		}
	}

	public void setPlayer(FPS p)
	{
		this.player = p;
	}

	void OnCollisionEnter(Collision collision)
	{
		if(!isDestroyMe )
		{
			if(collision.collider.tag == "PlayerCollider")
			{
				if(player)
				{
					player.shakeHelicopter();
				}

				// Set before anything else, because OnCollisionEnter can fire again before the
				// Destroy below takes effect.
				isDestroyMe = true;

				// Played from its own object, as this one is destroyed below.
				AudioSource.PlayClipAtPoint(sound_explosion, transform.position);

				rigidbody.isKinematic = true;

				if(targetEnemy)
				{
					// DontRequireReceiver lets the message go through even if nothing on the root
					// handles HitMe.
					targetEnemy.transform.root.SendMessage("HitMe", SendMessageOptions.DontRequireReceiver);
					GameObject obj = (GameObject)Instantiate(prefab_detonator,transform.position, Quaternion.identity);
					obj.GetComponent<DetonatorForce>().power = 0f;
					obj.GetComponent<DetonatorForce>().radius = 0f;
				}
					
				MeshRenderer[] mr = transform.GetComponentsInChildren<MeshRenderer>();
			
				for (int i=0; i<mr.Length; i++) 
				{
					Destroy(mr[i].gameObject);
				}
			
				Destroy(transform.gameObject); 

			}
		}
	}
}
