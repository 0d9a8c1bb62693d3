/*
 * Moves a character that stands idle, walks or runs by its personType, and turns it into a loose
 * physics body when it is hit. Start enables the animator, activates the first child for walk and
 * run, loads the matching named iTween path, and makes every child Rigidbody kinematic. Update
 * moves the walker or runner along its path and loops it back to the start. HitMe sets a global
 * flag, stops the animator and releases the Rigidbodies that Start collected, so Start must run
 * before HitMe.
 */
using UnityEngine;

public class Person : MonoBehaviour
{	
	public enum Type
	{
		walk=0,
		idle=1,
		run=2
	};

	public Type personType;

	protected Component[] components;

	protected Component[] colliders;

	public Animator animator;

	public Vector3[] paths1;
	public Vector3[] paths2;

    /// <summary>
    /// These are path fractions per second: walk at 0.07 takes about 14.3 s per loop (1 / 0.07),
    /// run at 0.1 takes 10 s.
    /// </summary>
    private float percentsPerSecond1 = 0.07f;
    private float percentsPerSecond2 = 0.1f;

    private float currentPathPercent1;
	private float currentPathPercent2;


	private GameObject person1;
	
	private GameObject person2;							
	

	/// <summary>
	/// Once HitMe sets this, Update stops all path movement, and nothing here clears it again.
	/// </summary>
	bool isHit = false;

	// Use this for initialization
	void Start ()
	{
		Debug.Log(personType);
		if (personType==Type.idle)
		{
			animator.enabled = true;
		}
		if (personType==Type.walk)
		{
			animator.enabled = true;
			person1 = gameObject.transform.GetChild(0).gameObject;
			person1.SetActive(true);
			paths1 = iTweenPath.GetPath("personPath");
		}
		if (personType==Type.run)
		{
			animator.enabled = true;
			person2 = gameObject.transform.GetChild(0).gameObject;
			person2.SetActive(true);
			paths2 = iTweenPath.GetPath("personPath2");
		}
		Debug.Log(personType);
		// Kinematic Rigidbodies let the animator and the path code move the body without physics
		// pulling on it.
		components = transform.GetComponentsInChildren<Rigidbody>();
		colliders = transform.GetComponentsInChildren<SphereCollider>();
		for (int i = 0; i < components.Length; i++)
		{
			components[i].rigidbody.isKinematic = true;
		}
	}


	// Update is called once per frame
	void Update () {
		if (!isHit)
		{
            if (personType == Type.walk)
            {
                // If the percent passes 1, the next frame resets it to 0 without moving, so the
                // figure jumps back to the path start.
                if (currentPathPercent1 <= 1f)
                {
                    animator.enabled = true;
                    currentPathPercent1 += percentsPerSecond1 * Time.deltaTime;
                    iTween.PutOnPath(gameObject, paths1, currentPathPercent1);
                    // Aiming at a point 0.05 further along the path makes the figure face its
                    // direction of travel.
                    transform.LookAt(iTween.PointOnPath(paths1, currentPathPercent1 + 0.05f));
                }
                else
                {
                    currentPathPercent1 = 0;
                }
            }

            if (personType == Type.run)
            {
                if (currentPathPercent2 <= 1f)
                {
                    animator.enabled = true;
                    currentPathPercent2 += percentsPerSecond2 * Time.deltaTime;
                    iTween.PutOnPath(gameObject, paths2, currentPathPercent2);
                    transform.LookAt(iTween.PointOnPath(paths2, currentPathPercent2 + 0.05f));
                }
                else
                {
                    currentPathPercent2 = 0;
                }
            }

            if (personType == Type.idle)
            {
                animator.enabled = true;
            }
            
        }
	}
	



	public void HitMe ()
	{
		GameConstants.isWrongKilled = true;
		isHit = true;
		if (personType==Type.idle||personType==Type.walk||personType==Type.run)
			animator.enabled = false;
		// Turning kinematic off hands every collected Rigidbody to the physics engine, so the
		// figure falls freely.
		for (int i = 0; i < components.Length; i++) {
			components[i].rigidbody.isKinematic = false;
			components[i].rigidbody.AddForce(0,0,0);
		}


	}


	
	/// <summary>
	/// Only arrays that are filled get drawn, and Start fills them only in play mode.
	/// </summary>
	void OnDrawGizmos()
	{
		if (paths1 != null && paths1.Length > 0)
		{
			iTween.DrawPath(paths1);
		}
		if (paths2 != null && paths2.Length > 0)
		{
			iTween.DrawPath(paths2);
		}
	}
}
