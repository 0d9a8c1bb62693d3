using UnityEngine;

/// <summary>
/// Copies the position of targetTransform and, if faceForward is set, its facing.
/// </summary>
public class FollowTransform : MonoBehaviour {
	
	
	public Transform targetTransform;
	public bool faceForward;
	
	
	private Transform thisTransform;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetTarget(Transform obj)
	{
		Debug.Log ("Assigning Object");
		targetTransform = obj;
	}
	
	// Update is called once per frame
	void Update () {
		
		// thisTransform is never assigned in the shown code, so this block only runs when it is
		// set elsewhere.
		if(thisTransform !=null)
		{
			thisTransform.position = targetTransform.position;
			
			if(faceForward){
				thisTransform.forward=targetTransform.forward;
			}
		}
		
	}
	
}
