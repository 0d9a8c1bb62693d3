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
		thisTransform = transform;
	}
	
	public void SetTarget(Transform obj)
	{
		Debug.Log ("Assigning Object");
		targetTransform = obj;
	}
	
	// Update is called once per frame
	void Update () {
		
		// thisTransform is set in Start.
		if(thisTransform !=null)
		{
			thisTransform.position = targetTransform.position;
			
			if(faceForward){
				thisTransform.forward=targetTransform.forward;
			}
		}
		
	}
	
}
