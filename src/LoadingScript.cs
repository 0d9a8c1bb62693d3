/*
 * Plays a looping loading animation that pulses the first three child blocks in turn, and after
 * five seconds loads the MainMenu level.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	private int blockNum;

	// Use this for initialization
	void Start () {
		animateLoadingBlocks();
		// Runs in parallel with replaceScene below, so the blocks keep pulsing until the level
		// changes.
		StartCoroutine("animateLoadingBlocks");
		StartCoroutine("replaceScene");

	}

	IEnumerator replaceScene()
	{
		yield return new WaitForSeconds(5);
		print ("Replace Scene");
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Each run pulses one block and then, after half the pulse time, starts a new run of itself,
	/// so pulses overlap. With time 1, block 0 starts at 0 s, block 1 at 0.5 s, block 2 at 1 s and
	/// block 0 again at 1.5 s.
	/// </summary>
	IEnumerator animateLoadingBlocks()
	{
		float time = 1f;

		//first loading block
		Transform block = transform.GetChild(blockNum);
		Hashtable ht = new Hashtable();
		ht.Add("x", 1.4);
		ht.Add("y", 1.4);
		ht.Add("time", time);
		ht.Add("easetype", iTween.EaseType.easeInOutBack);
		iTween.ScaleTo(block.gameObject,ht);
		
		// The delay of time/2 (0.5 s) starts the return to scale 1 partway through the grow to
		// 1.4.
		iTween.ScaleTo(block.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", time, 
		                                         "delay", time/2, "easetype", iTween.EaseType.easeInOutBack));

		print ("Block Num = " + blockNum);
		
		//last loading block
		if(blockNum==2)
		{
			// Wraps after index 2, so only the first three children are ever cycled.
			blockNum =0;
		}
		else {
			blockNum++;
		}

		iTween.ScaleTo(block.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", time, 
		                                             "delay", time/2, "easetype", iTween.EaseType.easeInOutBack));

		yield return new WaitForSeconds(time / 2f);

		//next loading block
		StartCoroutine("animateLoadingBlocks");
	}
}
