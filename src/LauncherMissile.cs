using UnityEngine;

/// <summary>
/// On MissileLauncher's missile prefab beside Missile: sends the launched missile at the player.
/// </summary>
public class LauncherMissile : MonoBehaviour {

	public void StartIgnition()
	{
		GameObject weapon = GameObject.Find(GameConstants.SelectedWeaponName);
		Missile missile = GetComponent<Missile>();
		missile.setTargetObject(weapon);
		missile.setPlayer(weapon.GetComponent<FPS>());
	}
}
