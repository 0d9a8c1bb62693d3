/*
 * Drives MissileLauncher, its carriers and its missile through timed runs, and checks the warning
 * sign, aiming, launch rounds, shared health and destruction, then the missile's homing, hit,
 * screen shake and pause behaviour. Launcher() rebuilds the level through Scene.Reset and
 * Scene.Player before adding anything. Every test therefore starts from a fresh level with the
 * player rig at the origin. Each test then advances time with Host.Run or Host.Step and reads
 * state back from the objects it built.
 */
using UnityEngine;
using Xunit;

// Counts the HitMe that a missile sends to its target's root.
class HitTarget : MonoBehaviour
{
	public int hits;
	void HitMe() { hits++; }
}

public class LauncherTests
{
	// A launcher 20 units ahead of the player, with half-second phases.
	static MissileLauncher Launcher()
	{
		Scene.Reset();
		Scene.Player();
		var go = Scene.Make("Launcher", null, 0, 0, 20);
		MissileLauncher launcher = go.AddComponent<MissileLauncher>();
		// All three timings share 0.5 s, and the first test's cumulative checkpoints are built on
		// that value.
		launcher.fireStartTime = launcher.warningTime = launcher.delayInEachLaunch = 0.5f;
		launcher.BodyObject = Scene.Make("Body", go).transform;
		launcher.MissileLaunchers = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Carriers sit under the body at x = -2 and x = 2 (i * 4 - 2 for i = 0, 1), one unit
			// up.
			GameObject carrier = launcher.MissileLaunchers[i] = Scene.Make("Carrier" + i, launcher.BodyObject.gameObject, i * 4 - 2, 1, 0);
			carrier.AddComponent<MissileLauncherCarriers>();
			// FreezeAll holds the carriers in place. After destruction the second test expects the
			// constraints to be None and the carrier to have moved more than a unit.
			carrier.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		// The same array serves as the list of objects to destroy.
		launcher.ObjectsTobeDestroyed = launcher.MissileLaunchers;
		launcher.warningSignObject = Scene.Make("Warning", go);
		launcher.LifebarBackObject = Scene.Make("LifebarBack", go);
		Scene.Make("Lifebar", launcher.LifebarBackObject);
		// Scene.Missile(0) returns an inactive missile and also creates the object named Explosion
		// that the next line finds.
		launcher.Prefab_Missile = Scene.Missile(0);
		launcher.ExplosionPrefab = GameObject.Find("Explosion").transform;
		Host.Step();
		return launcher;
	}

	[Fact]
	public void LauncherWarnsTurnsToThePlayerAndLaunchesMissilesInRounds()
	{
		MissileLauncher launcher = Launcher();
		// Cumulative checkpoints: at 0.3 s no warning; at 0.8 s the warning shows; at 1.3 s it is
		// gone and no missile exists yet; at 1.8 s one missile; at 2.6 s the next round's warning.
		Host.Run(0.3f);
		Assert.False(launcher.warningSignObject.activeSelf);
		Host.Run(0.5f);
		Assert.True(launcher.warningSignObject.activeSelf);
		Host.Run(0.5f);
		Assert.False(launcher.warningSignObject.activeSelf);
		Assert.Empty(Object.FindObjectsOfType(typeof(Missile)));
		Host.Run(0.5f);
		Assert.Single(Object.FindObjectsOfType(typeof(Missile)));
		Host.Run(0.8f);
		Assert.True(launcher.warningSignObject.activeSelf);
		// The launcher is at z = 20 and the player at the origin, so turning to the player means
		// the body's forward lies close to -z.
		Assert.True(Vector3.Dot(launcher.BodyObject.forward, -Vector3.forward) > 0.95f);
	}

	[Fact]
	public void HitsThroughACarrierDestroyTheLauncherAndLaterHitsAreIgnored()
	{
		MissileLauncher launcher = Launcher();
		Transform bar = launcher.LifebarBackObject.transform.GetChild(0);
		Vector3 carrierAt = launcher.MissileLaunchers[0].transform.position;
		// Hitting a carrier lowers the launcher's own health: 20 - 5 = 15, and the bar's x scale
		// follows as 15 / 20 = 0.75.
		launcher.MissileLaunchers[0].GetComponent<MissileLauncherCarriers>().Hit(5);
		Assert.Equal(15f, launcher.totalHealth);
		Assert.Equal(0.75f, bar.localScale.x, 3);
		// The remaining 15 brings health to 0.
		launcher.Hit(15);
		Assert.True(launcher.isDestroyed);
		Assert.False(launcher.LifebarBackObject.activeSelf);
		Assert.Equal(RigidbodyConstraints.None, launcher.MissileLaunchers[0].rigidbody.constraints);
		// A hit after destruction leaves health at 0 rather than taking it below zero.
		launcher.Hit(5);
		Assert.Equal(0f, launcher.totalHealth);
		Host.Run(1f);
		Assert.True(Vector3.Distance(carrierAt, launcher.MissileLaunchers[0].transform.position) > 1);
		Assert.False(launcher.warningSignObject.activeSelf);
		Host.Run(5.1f);
		// Unity's overloaded == reports a destroyed object as null, so this checks the launcher is
		// gone within 6.1 s in total.
		Assert.True(launcher == null);
	}

	[Fact]
	public void LaunchedMissileHomesOnThePlayerShakesHisViewAndDetonates()
	{
		Scene.Reset();
		FPS player = Scene.Player();
		// FPS is a child of the rig, so its parent is the root that receives HitMe.
		HitTarget target = player.transform.parent.gameObject.AddComponent<HitTarget>();
		GameObject missile = Scene.Missile(20);
		missile.SetActive(true);
		Host.Step();
		missile.GetComponent<LauncherMissile>().StartIgnition();
		// Stops as soon as the missile is destroyed, with 100 steps as an upper bound.
		for (int i = 0; i < 100 && missile != null; i++) Host.Step();
		Assert.True(missile == null);
		Assert.Equal(1, target.hits);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// One shot audio is the name AudioSource.PlayClipAtPoint gives its temporary object.
		Assert.True(GameObject.Find("One shot audio").audio.isPlaying);
		Transform view = player.playerCamera.transform;
		// The shake moves the camera off its local origin, and after one more second it must be
		// back at zero.
		Assert.NotEqual(Vector3.zero, view.localPosition);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, view.localPosition);
	}

	[Fact]
	public void MissileHoldsStillWhilePaused()
	{
		Scene.Reset();
		Scene.Player();
		GameObject missile = Scene.Missile(20);
		missile.SetActive(true);
		Host.Step();
		// Paused before ignition, the missile must stay at z = 20 for 0.5 s. Once unpaused it must
		// move toward the player, below z = 20.
		GameConstants.isGamePaused = true;
		missile.GetComponent<LauncherMissile>().StartIgnition();
		Host.Run(0.5f);
		Assert.Equal(20f, missile.transform.position.z);
		GameConstants.isGamePaused = false;
		Host.Run(0.2f);
		Assert.True(missile.transform.position.z < 20);
	}
}
