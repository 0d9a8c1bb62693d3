using UnityEngine;

/// <summary>
/// The player's weapon, on the object named GameConstants.SelectedWeaponName. Ends the level on
/// success, or once a bystander has been killed.
/// </summary>
public class FPS : MonoBehaviour {

	public GameObject playerCamera;			// the player's camera object
	public GameOverDialog gameOverDialog;	// the level's results panel
	public bool isGameEnd;					// the next kill ends the level
	public bool playerisfiring;				// enemies react once this is set
	const float shakeTime = 0.5f;
	const float shakeAmount = 0.3f;

	int totalKills;
	float shakeUntil;
	bool isShaking;
	Vector3 cameraPosition;

	public void SetFireEnable(bool on)
	{
		GameConstants.isFireEnabled = on;
	}

	public void SetTotalKills(int kills)
	{
		totalKills = kills;
	}

	public void MissionSuccessfull()
	{
		GameConstants.isGameOver = true;
		gameOverDialog.Show(true);
	}

	// Shakes the player's view briefly, then puts it back.
	public void shakeHelicopter()
	{
		if (!isShaking)
			cameraPosition = playerCamera.transform.localPosition;
		isShaking = true;
		shakeUntil = Time.time + shakeTime;
	}

	void Update () {
		// Person.HitMe marks a wrong kill; the level ends as failed.
		if (GameConstants.isWrongKilled && !GameConstants.isGameOver)
		{
			GameConstants.isGameOver = true;
			gameOverDialog.Show(false);
		}
		if (isShaking && Time.time < shakeUntil)
		{
			playerCamera.transform.localPosition = cameraPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
		else if (isShaking)
		{
			isShaking = false;
			playerCamera.transform.localPosition = cameraPosition;
		}
	}
}
