using UnityEngine;

/// <summary>
/// Game state shared by the scripts. The start values are those of a level in play.
/// </summary>
public static class GameConstants {

	public static bool isGamePaused = false;
	public static bool isGameOver = false;
	public static bool isFireEnabled = true;
	public static bool isShowingObjective = false;
	public static bool isSlowMotionBullet = false;
	public static bool wasHeadShot = false;
	public static bool isWrongKilled = false;
	public static int levelNo = 1;
	public static string SelectedWeaponName = "SniperRifle";	// name of the player's weapon object
	public static float SelectedWeaponKillPower = 2f;			// health one body shot takes
	// The running total goes on from run to run; Enemy.HitMe saves it.
	public static int totalKills = PlayerPrefs.GetInt("TotalKills");
}
