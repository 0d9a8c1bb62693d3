using UnityEngine;

/// <summary>
/// Sits on the scene's object tagged Timer, which Enemy and MissileLauncher copy. Toggle is true
/// once each time another full duration has passed while it runs.
/// </summary>
public class Timer : MonoBehaviour {

	float duration;
	float startTime;
	bool running;
	int toggleCount;

	public void SetTimeDuration(float seconds)
	{
		duration = seconds;
	}

	// A timer that already runs is left as it is.
	public void StartTimer()
	{
		if (running)
			return;
		running = true;
		startTime = Time.time;
		toggleCount = 0;
	}

	public void Stop()
	{
		running = false;
	}

	public bool Toggle()
	{
		if (!running || Time.time - startTime < (toggleCount + 1) * duration - 1e-4f)
			return false;
		toggleCount++;
		return true;
	}

	public int GetToggleCount()
	{
		return toggleCount;
	}
}
