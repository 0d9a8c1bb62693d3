using UnityEngine;
using System.Collections;

/// <summary>
/// Needs child 0 to be the animated model, plus hoMove and EnemyFiring on most enemy types.
/// </summary>
public class Enemy : MonoBehaviour                          // Base Parent Class for all enemies. 
														    // It contain all basic functionalities and generic behaviors of enemy. 
{
    protected Component[] rigidbodies;
    protected Component[] colliders;
    public Transform target_fps;                 			// Gameobject to store player 
    public bool killByBlast = false;             			// Flag to track if enemy damaged due to missile blast
    public FPS player;                           			// One time reference of Class FPS script
    public GameObject weapon;                        		// One time reference of the selected weapon object
    public GameObject Blast_Prefeb;                     	// Instance of Blast object
    public bool isHit = false;                   			// Flag to track if enemy killed or not
    public bool isHitInHead = false;			 			// Flag to track if enemy hit in head
    public bool isHitInBody = false;			 			// Flag to track if enemy hit in body
    public GameObject blastAudio;                         	// Audio clip which was played on targeted enemy death
    public enum EnemyType                                    
    {
        StandAndFire,
        RunAndFire,
        RunFireRun,
        Stand,
        Helicopter,
        Boat
    };

    public EnemyType enemyType;								// Instance of EnemyType
    public CurrentAnimation currentAnimation_;				// instance of CurrentAnimation
    public enum CurrentAnimation
    {
        Walk, Idle, Death1, Death2, Hit, firEffect
    };
    protected float au;
    protected GameObject timerTemplate;				// Timer object which would be create on firing event and would destroy after predefined time delay. 
    protected Timer temporaryTimer;						// Instance of temporary timer object
    bool wasPaused;							// Flag to track if animations were paused
    public string animationName;			// Use to set animation event
	public GameObject enemyHealthBar;		// game object of enemy healthbar
    public float enemyLife;
    bool isBulletHit;
    RaycastHit hit;
    Vector3 targetPosition;
    public float enemyCurrentHealth;		// Value use to store enemy ccurrent health
    Vector3[] path;
    Vector3 rootPosition;
    public float fireRate = .1f;				// this variable is used to set initial enemy rate of firing
    public float StartBeginTime = 2f;		// This variable is used to set initial delay on enemy's positioning
    public float enemyTotalHealth = 6;		// This variable is used to set enemy's total health
    float localScaleX = 1f;
    public float speed = .0015f;			// Use to set enemy initial speed
    int pointCount = 6;						// Use to track total iterations taken in path recording
    static Transform deer;					// Variable to track deer object
    public bool firing = false;				// Boolean variable to track firing occurence
    float pathLength = 20;					// Use to store enemy current path length
    float pointDeviation = 3f;				// Use to store enemy current point deviation
    GameObject particle;					// reference of Particle object used to create firing presentation
    Vector3 deerPos;						// use to store deer's position
    Vector3 deadEnemyPos;					// Use to store dead enemy's position
    int runAndFireDelay = 5;				// Use to set delay in the pattern of RunAndFire
    int walkingCount = 1;					// counter to check how many times enemy running

    void Start()
    {
        // Health starts full; decreaseHealth lowers it from here.
        enemyCurrentHealth = enemyTotalHealth;
        deer = transform.GetChild(0);

        // A scene object tagged Timer is required as the template for CreateTimer.
        timerTemplate = GameObject.FindGameObjectWithTag("Timer");
        weapon = GameObject.Find(GameConstants.SelectedWeaponName + "");
        // The selected weapon object must exist and carry FPS, or player stays null and Update
        // fails.
        player = GameObject.Find(GameConstants.SelectedWeaponName + "").GetComponent<FPS>();
        rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
        colliders = transform.GetComponentsInChildren<SphereCollider>();
		
        for (int i = 0; i < rigidbodies.Length; i++)
        {
            // Rigidbodies start kinematic so ragdoll parts do not fall before death.
            rigidbodies[i].rigidbody.isKinematic = true;
        }

        // The enum name is used as the starting clip name, so the clip names must match the enum
        // values.
        animationName = currentAnimation_.ToString();
    }

    public string GetAnimation()
    {
        return transform.GetChild(0).animation.clip.name;
    }
    void PlaceCharacter()               // This object is used to adjust enemy at ground. Ground is used as a reference to enemy 
										// height position
    {
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(transform.GetChild(0).position, Vector3.down, out hit))
        {
        }
    }

    public void EnableEnemyCamera()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void HitMe()                 // on calling of this function, relative Animation object is retrived and start animation
    {
        // The isHit guard means kills are counted and saved only once per enemy.
        if (isHit == false)
        {
            isHit = true;
            GameConstants.totalKills += 1;
            // The running total is saved at once so it remains after the game closes.
            PlayerPrefs.SetInt("TotalKills", GameConstants.totalKills);
            PlayerPrefs.Save();
            player.SetTotalKills(GameConstants.totalKills);
			
            // The death position is saved so Update can keep the model from drifting while it dies.
            deadEnemyPos = transform.GetChild(0).position;

            // Running or jumping deer play a death while running, flipped on x to face the other
            // way.
            if (animationName == "Run Loop" || animationName == "Jump")
            {
				GameConstants.isSlowMotionBullet = false;
                transform.GetChild(0).animation.Stop();
                transform.GetChild(0).localScale = new Vector3(-transform.GetChild(0).localScale.x, transform.GetChild(0).localScale.y, transform.GetChild(0).localScale.z);
                transform.GetChild(0).animation.Play("run_death");
                animationName = "run_death";
                Debug.Log("Animation Name1" + transform.GetChild(0).animation.clip.name);
                isBulletHit = true;
                // The wounded texture is applied only when the hit was not a headshot.
                if (GameConstants.wasHeadShot == false)
                {

                    GameObject redDeerObj = transform.GetChild(0).FindChild("RedDeer").gameObject;
                    redDeerObj.transform.renderer.material.mainTexture = Resources.Load("Images/deerwounded", typeof(Texture)) as Texture;
                    GameConstants.wasHeadShot = false;
                }
            }

            else
            {
				GameConstants.isSlowMotionBullet = false;
				isBulletHit = true;
				// Head or body flags must be set before this call; with none set, only the kill
				// is counted and the model held where it is.
				if (isHitInHead)
				{
					// Stand enemies have no hoMove, so it is not stopped for them.
					if (enemyType != EnemyType.Stand)
						transform.GetComponent<hoMove>().Stop();
					transform.Find("enemyhealth").gameObject.SetActive(false);
					transform.GetChild(0).animation["Death_Head"].speed = 1;
					transform.GetChild(0).animation.Play("Death_Head");
					animationName = "Death_Head";
					isHitInHead = false;
					Destroy(transform.gameObject, 2f);
					GameConstants.wasHeadShot = false;
				}
				else if (isHitInBody)
				{
					if (enemyType != EnemyType.Stand && transform.GetComponent<hoMove>() != null)
						transform.GetComponent<hoMove>().Stop();
					// Helicopters and boats explode rather than playing a death animation.
					if (enemyType != EnemyType.Helicopter && enemyType != EnemyType.Boat)
					{
						transform.Find("enemyhealth").gameObject.SetActive(false);
						transform.GetChild(0).animation["Death_Simple"].speed = 1;
						transform.GetChild(0).animation.Play("Death_Simple");
						animationName = "Death_Simple";
						isHitInBody = false;
						Destroy(transform.gameObject, 2f);

					}
					else if (enemyType == EnemyType.Boat)
					{
						transform.Find("enemyhealth").gameObject.SetActive(false);
						if (transform.GetComponent<hoMove>() != null)
							transform.GetComponent<hoMove>().enabled = false;
						Blast_Prefeb.SetActive(true);
						blastAudio.transform.GetComponent<AudioSource>().Play();
						Destroy(transform.gameObject, 2f);

					}
					else if (enemyType == EnemyType.Helicopter)
					{
						// The helicopter hides lifebackbar where other enemies hide enemyhealth.
						transform.Find("lifebackbar").gameObject.SetActive(false);
						transform.GetComponent<hoMove>().enabled = false;
						transform.GetComponent<MissileLauncher>().enabled = false;
						Blast_Prefeb.SetActive(true);
						blastAudio.transform.GetComponent<AudioSource>().Play();
						Destroy(transform.gameObject, 2f);

					}

				}
				else if (killByBlast)
				{
					transform.Find("enemyhealth").gameObject.SetActive(false);
					// Blast deaths play the head death clip at 1.5 times speed and are removed
					// after 1 second.
					transform.GetChild(0).animation["Death_Head"].speed = 1.5f;
					transform.GetChild(0).animation.Play("Death_Head");
					animationName = "Death_Head";
					killByBlast = false;
					Destroy(transform.gameObject, 1);
				}

            }
        }



    }
	
	
	// This Coroutine call when run and fire is set event to be occured in Update function
	IEnumerator fireIfRunning(int mydelay)          
	{
		yield return new WaitForSeconds(mydelay);
		
		// Firing starts only if the enemy was not hit during the delay.
		if (isHit == false && isHitInHead == false && isHitInBody == false && killByBlast == false)
		{
			transform.GetComponent<hoMove>().Stop();
			transform.LookAt(target_fps);
			transform.GetChild(0).animation.Play("Firing");
			animationName = "Firing";
			firing = true;
			transform.GetComponent<EnemyFiring>().enemyFireTime.StartTimer();
			yield return false;
		}
    }
    // Update is called once per frame

    void Update()
    {
		// This enemy's own health bar faces the player.
		if (transform.Find("enemyhealth") != null)	
        transform.Find("enemyhealth").LookAt(target_fps);	
		
        // Behaviour runs only while the enemy is alive, the game is active, and firing is on
        // without an objective shown.
        if (isHit == false && GameConstants.isGamePaused == false && GameConstants.isGameOver == false && GameConstants.isFireEnabled == true && GameConstants.isShowingObjective == false)
        { 
            if (currentAnimation_ == CurrentAnimation.Walk || currentAnimation_ == CurrentAnimation.Idle)
            {
			
                // Enemies react only after the player has started firing.
                if (player.playerisfiring)
                    switch (enemyType)                          // switch state is use to determine which behavior should take place
                    {
					
					
					
                        case EnemyType.StandAndFire:
						
						
                            // The firing flag makes the setup happen once; later frames only keep
                            // aiming.
                            if (firing == false)
                            {
							
                                transform.GetComponent<hoMove>().Stop();
                                transform.LookAt(target_fps);
                                transform.GetChild(0).animation.Play("Firing");
                                animationName = "Firing";			
                                transform.GetComponent<EnemyFiring>().enemyFireTime.StartTimer();					
                                firing = true;
                            }
						
                            if (killByBlast == true)

                            {   
								
                                transform.GetComponent<EnemyFiring>().enemyFireTime.Stop();
                                transform.GetComponent<EnemyFiring>().FiringTime.Stop();
                   
								
                                HitMe();
                            }

                            else if (firing == true && isHitInBody == false && isHitInHead == false)
                            {
							
                                transform.LookAt(target_fps);
                            }
						
						
                            break;

                        case EnemyType.RunAndFire:		
						
						
						
                            // walkingCount stops this setup from running again; the path stop
                            // points are cleared so the enemy runs without pausing.
                            if (walkingCount == 1)
                            {
                                Debug.Log("Enemy is Running Now");
                                walkingCount += 1;
                                for (int i = 0; i < transform.GetComponent<hoMove>().StopAtPoint.Length; i++)
                                {

                                    transform.GetComponent<hoMove>().StopAtPoint[i] = 0;


                                }
                                transform.GetComponent<hoMove>().ChangeSpeed(30f);
                                transform.GetComponent<hoMove>().walkAnim = transform.GetChild(0).GetComponent<Animation>().GetClip("RunLoop");
                                // The enemy runs for runAndFireDelay seconds, 5 by default, before
                                // it stops and fires.
                                StartCoroutine(fireIfRunning(runAndFireDelay));
							
                            }
						
                            if (killByBlast == true)

                            {   
                                transform.GetComponent<EnemyFiring>().enemyFireTime.Stop();
                                transform.GetComponent<EnemyFiring>().FiringTime.Stop();
                   
									HitMe();
                            }

                            else if (firing == true && isHitInBody == false && isHitInHead == false)
                            {
							
                                transform.LookAt(target_fps);
                            }
						
						
                            break;

                        case EnemyType.RunFireRun:

                            transform.GetComponent<hoMove>().ChangeSpeed(15f);
                            transform.GetComponent<hoMove>().walkAnim = transform.GetChild(0).GetComponent<Animation>().GetClip("RunLoop");
                            break;

                        case EnemyType.Stand:																		

                            // Stand enemies restart the firing clip and timer every frame until
                            // they are hit.
                            if (isHitInBody == false && isHitInHead == false)
                            {
						
						
                                transform.LookAt(target_fps);
                                transform.GetChild(0).animation.Play("Firing");
                                animationName = "Firing";
                                transform.GetComponent<EnemyFiring>().enemyFireTime.StartTimer();				
						
                            }

                            break;
							
                    }
					
                if (wasPaused)
                {
                    wasPaused = false;
                    var anim = transform.GetChild(0).animation;
                    // Levels 9 and 10 do not change animation speed on pause and resume.
                    if (GameConstants.levelNo != 9 && GameConstants.levelNo != 10)
                        foreach (AnimationState state in anim)
                        {
                            state.speed = 1f;

                        }

                }
            }

            PlaceCharacter();
        }

        else if (GameConstants.isShowingObjective == false && GameConstants.isFireEnabled == true && GameConstants.isGamePaused==true)
        {


            var anim = transform.GetChild(0).animation;
            if (GameConstants.levelNo != 9 && GameConstants.levelNo != 10)
                foreach (AnimationState state in anim)
                {
                    // Speed 0 freezes every clip; wasPaused tells the active branch to set speed
                    // back to 1.
                    state.speed = 0f;

                }
            wasPaused = true;
        }
		
        else if (GameConstants.isSlowMotionBullet == true)
        {

            var anim = transform.GetChild(0).animation;
            if (enemyType == EnemyType.Helicopter && enemyType != EnemyType.Boat)
            {

            }
        }
		
        else if (GameConstants.isGameOver)
        {

            var anim = transform.GetChild(0).animation;
            if (enemyType == EnemyType.Helicopter && enemyType != EnemyType.Boat)
            {

            }
        }
		
        else
        {
            var anim = transform.GetChild(0).animation;
            if (enemyType == EnemyType.Helicopter && enemyType != EnemyType.Boat)
            {

            }
        }
		
        // Child 0 is held at the saved death position every frame so death clips cannot move it.
        if (isBulletHit)
        {

            transform.GetChild(0).position = deadEnemyPos;
			
        }
    }
	
    public static void resumeAnimations()
    {
    }
    public void destroyDeer()
    {
        Destroy(gameObject, 1);
    }

    public void SetPlayer(FPS p)
    {
        player = p;
    }

    public FPS GetPlayer()
    {
        return player;
    }

    public float GetHealth()
    {
        return enemyCurrentHealth;
    }

    public void decreaseHealth()
    {
        // Normal hits take off the weapon's kill power; a headshot drops health straight to zero.
        if (!isHit && !GameConstants.wasHeadShot)
        {
            enemyCurrentHealth -= GameConstants.SelectedWeaponKillPower;
            // With total 6 and power 2, health falls to 4, the loss ratio is 1/3 and the bar scale
            // is about 0.67.
            enemyLife = 1 - enemyCurrentHealth / enemyTotalHealth;
            // Clamp01 keeps the bar scale between 0 and 1 when health goes below zero.
            enemyHealthBar.transform.localScale = new Vector3(Mathf.Clamp01(localScaleX - enemyLife), enemyHealthBar.transform.localScale.y, enemyHealthBar.transform.localScale.z);
        }
        else if (GameConstants.wasHeadShot)
        {
            enemyCurrentHealth = 0;
            enemyLife = 1 - enemyCurrentHealth / enemyTotalHealth;
            enemyHealthBar.transform.localScale = new Vector3(Mathf.Clamp01(localScaleX - enemyLife), enemyHealthBar.transform.localScale.y, enemyHealthBar.transform.localScale.z);
            // After a headshot the bar's parent is hidden.
            enemyHealthBar.transform.parent.gameObject.SetActive(false);
        }
    }

    private Timer CreateTimer(int delay_)
    {
        // A copy of the Timer template is made, so each call produces an independent timer.
        GameObject newDelayObj = (GameObject)Instantiate(timerTemplate, Vector3.zero, Quaternion.identity);
        Timer timer_ = (Timer)newDelayObj.GetComponent("Timer");
        timer_.SetTimeDuration(delay_);
        return timer_;
    }
}
