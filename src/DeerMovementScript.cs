using UnityEngine;
using System.Collections;

/// <summary>
/// Sends each deer to the move position with the same index in movePos.
/// </summary>
public class DeerMovementScript : MonoBehaviour {

    public Transform[] deers;
    public Vector3[] movePos;
    public Transform[] fleePoint;
    public bool doAlert = false;

    // Use this for initialization
	void Start () {
        StartCoroutine(startMoving(0));
	}

    IEnumerator startMoving(float delay)
    {
        yield return new WaitForSeconds(delay);
        // movePos needs at least as many entries as deers.
        for (int i = 0; i < deers.Length; i++)
        {
            Transform deer = deers[i];
            deer.GetChild(0).animation.Stop();
            Vector3 pos = movePos[i];
            // Duration is taken from the deer to the target at 2 units per second: 20 units
            // takes 10 seconds.
            float dist = Vector3.Distance(deer.position, pos);
            float speed = 2f;
            float duration = dist / speed;
            iTween.MoveTo(deer.gameObject, iTween.Hash("position", pos, "time", duration, "easetype", iTween.EaseType.linear));
        }
    }
	
	void startDeerRunning()
	{
		doAlert=false;
	}

    void gameOver()
    {
    }
}
