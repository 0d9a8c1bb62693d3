using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Resets the scene, gets an enemy of the given type with a player from Scene, and runs one
	/// Host.Step so that every test starts from an enemy that has had one frame.
	/// </summary>
	static Enemy Setup(Enemy.EnemyType type)
	{
		Scene.Reset();
		Enemy enemy = Scene.Enemy(type, Scene.Player());
		Host.Step();
		return enemy;
	}

	/// <summary>
	/// The enemy's first child is taken as its model, and the animation asserts read the Animation
	/// component there.
	/// </summary>
	static Animation Model(Enemy enemy) { return enemy.transform.GetChild(0).animation; }

	// A bullet fired at the enemy's collider by a player who has started firing.
	static Bullet Shoot(Enemy enemy)
	{
		Host.AddResource("Sound/head hit", new AudioClip());
		var blood = new GameObject("impactBlood");
		blood.AddComponent<ParticleSystem>();
		Scene.Make("drops", blood).AddComponent<ParticleSystem>();
		Host.AddResource("3D/BulletImpacts/Resources/effects/impactBlood", blood);
		var go = Scene.Make("Bullet", null, 0, 0, 2);
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 0.1f;
		Bullet bullet = go.AddComponent<Bullet>();
		bullet.bulletBloodImpactAudio = Scene.Make("ImpactAudio");
		bullet.bulletBloodImpactAudio.AddComponent<AudioSource>();
		bullet.enemyDeathAudio = Scene.Make("DeathAudio");
		bullet.enemyDeathAudio.AddComponent<AudioSource>();
		// The children are added in the order Shell, BulletCamera, Trail. The kill-shot test reads
		// the camera as GetChild(1) and expects no MeshRenderer left under the bullet, so both
		// this order and the Shell renderer matter.
		Scene.Make("Shell", go).AddComponent<MeshRenderer>();
		Scene.Make("BulletCamera", go).AddComponent<Camera>();
		Scene.Make("Trail", go);
		enemy.player.playerisfiring = true;
		enemy.isHitInHead = true;
		Host.Run(0.3f);
		// Fire is turned off and the player camera disabled here, so that the tests can see both
		// turned back on when control is handed back.
		GameConstants.isFireEnabled = false;
		enemy.player.playerCamera.GetComponent<Camera>().enabled = false;
		bullet.showCamera();
		// The target is the enemy's child named Collider, and the kill-shot test checks that the
		// bullet camera ends up facing it.
		bullet.setTargetObject(enemy.transform.Find("Collider").gameObject);
		return bullet;
	}

	[Fact]
	public void KillShotKillsTheEnemyAndHandsControlBack()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		int kills = GameConstants.totalKills;
		Bullet bullet = Shoot(enemy);
		Camera bulletCamera = bullet.transform.GetChild(1).GetComponent<Camera>();
		// After one second the test expects all of these: the hit, Death_Head, one more kill, both
		// audio sources, the blood particles and the removed shell. A dot product above 0.99 puts
		// the camera's forward within about 8 degrees of the collider.
		Host.Run(1f);
		Assert.True(enemy.isHit);
		Assert.True(Model(enemy).IsPlaying("Death_Head"));
		Assert.Equal(kills + 1, GameConstants.totalKills);
		Assert.True(bullet.bulletBloodImpactAudio.audio.isPlaying && bullet.enemyDeathAudio.audio.isPlaying);
		Assert.True(GameObject.Find("impactBlood(Clone)").particleSystem.isPlaying);
		Assert.Empty(bullet.GetComponentsInChildren<MeshRenderer>());
		Assert.True(GameObject.Find("HeadshotText").transform.position.y > 100);
		Vector3 toTarget = (enemy.transform.Find("Collider").position - bulletCamera.transform.position).normalized;
		Assert.True(Vector3.Dot(bulletCamera.transform.forward, toTarget) > 0.99f);
		Assert.False(GameConstants.isFireEnabled);
		// A second later control is back, with fire enabled, the player camera on and the bullet
		// camera off, while the enemy still plays Death_Head.
		Host.Run(1f);
		Assert.True(GameConstants.isFireEnabled && enemy.player.playerCamera.GetComponent<Camera>().enabled);
		Assert.False(bulletCamera.enabled);
		Assert.True(Model(enemy).IsPlaying("Death_Head"));
		Host.Run(1f);
		Assert.True(enemy == null);
	}

	[Fact]
	public void KillShotWhoseTargetIsGoneHandsControlBackOnTheNextEnemyHit()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		Bullet bullet = Shoot(enemy);
		Host.Run(0.2f);
		// The enemy is destroyed 0.2 seconds into the flight, and one Step follows the queued
		// Destroy.
		Object.Destroy(enemy.gameObject);
		Host.Step();
		// The new collider sits 1 unit further along z than the bullet, is tagged EnemyCollider
		// and has the default 0.5 radius with no Rigidbody, so any contact relies on the bullet's
		// own body.
		var other = Scene.Make("Other", null, 0, 0, bullet.transform.position.z + 1);
		other.tag = "EnemyCollider";
		other.AddComponent<SphereCollider>();
		Host.Run(1.2f);
		Assert.True(GameConstants.isFireEnabled && enemy.player.playerCamera.GetComponent<Camera>().enabled);
	}

	[Fact]
	public void KillShotAtTheLevelsEndCallsMissionSuccessAfterTwoSeconds()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		// With isGameEnd set, the mission end must come between 2 and 2.8 seconds of run time
		// after Shoot: it must not have happened at 2 and must be done by 2.8.
		enemy.player.isGameEnd = true;
		Bullet bullet = Shoot(enemy);
		Host.Run(2f);
		Assert.False(GameConstants.isGameOver);
		Host.Run(0.8f);
		Assert.True(GameConstants.isGameOver);
		Assert.True(enemy.player.gameOverDialog.transform.Find("gameover_complete_bg").gameObject.activeSelf);
		Assert.True(bullet == null);
	}

	[Fact]
	public void StandAndFireWaitsForThePlayerThenFacesHimAndFires()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		// The enemy is moved off to (10, 0, 10) so that turning toward the player can be measured.
		// It must stay silent and not fire while the player is not firing.
		enemy.transform.position = new Vector3(10, 0, 10);
		Host.Run(0.5f);
		Assert.False(enemy.firing || enemy.audio.isPlaying);
		enemy.player.playerisfiring = true;
		Host.Run(0.5f);
		Assert.True(enemy.firing && Model(enemy).IsPlaying("Firing") && enemy.audio.isPlaying);
		Vector3 toPlayer = (enemy.target_fps.position - enemy.transform.position).normalized;
		// A dot product above 0.99 means the enemy faces target_fps to within about 8 degrees.
		Assert.True(Vector3.Dot(enemy.transform.forward, toPlayer) > 0.99f);
	}

	[Fact]
	public void RunningEnemiesRunThenFireAndStandingOnesFireAtOnce()
	{
		Enemy enemy = Setup(Enemy.EnemyType.RunAndFire);
		hoMove mover = enemy.GetComponent<hoMove>();
		// A single far waypoint with a 3 second stop is given, so the test can see the enemy
		// replace the speed with 30 and the stop with 0.
		mover.waypoints = new[] { Scene.Make("Far", null, 0, 0, 1000).transform };
		mover.StopAtPoint = new float[] { 3 };
		enemy.player.playerisfiring = true;
		Host.Run(1f);
		Assert.Equal(30f, mover.speed);
		Assert.Equal(0f, mover.StopAtPoint[0]);
		Assert.True(Model(enemy).IsPlaying("RunLoop") && !enemy.firing);
		Assert.True(enemy.transform.position.z > 35);
		// After 4.2 more seconds the enemy is expected to have switched from RunLoop to Firing.
		Host.Run(4.2f);
		Assert.True(enemy.firing && Model(enemy).IsPlaying("Firing"));

		// A second RunAndFire enemy, shot in the head 3.5 seconds in, must have stopped firing and
		// be playing Death_Head 1.7 seconds later.
		enemy = Setup(Enemy.EnemyType.RunAndFire);
		enemy.player.playerisfiring = true;
		Host.Run(3.5f);
		enemy.isHitInHead = true;
		enemy.HitMe();
		Host.Run(1.7f);
		Assert.True(!enemy.firing && Model(enemy).IsPlaying("Death_Head"));

		// After one Step, a RunFireRun enemy is expected to run at speed 15 and use the model's
		// RunLoop clip as hoMove's walk animation.
		enemy = Setup(Enemy.EnemyType.RunFireRun);
		enemy.player.playerisfiring = true;
		Host.Step();
		Assert.Equal(15f, enemy.GetComponent<hoMove>().speed);
		Assert.Same(Model(enemy).GetClip("RunLoop"), enemy.GetComponent<hoMove>().walkAnim);

		enemy = Setup(Enemy.EnemyType.Stand);
		enemy.player.playerisfiring = true;
		Host.Run(0.5f);
		Assert.True(Model(enemy).IsPlaying("Firing") && enemy.audio.isPlaying);
	}

	[Fact]
	public void PauseFreezesTheEnemysAnimationsExceptInLevelsNineAndTen()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		// Each pause change is seen after one Step: Firing speed goes to 0 when paused and back to
		// 1 when resumed. With levelNo 9, pausing leaves the speed at 1.
		GameConstants.isGamePaused = true;
		Host.Step();
		Assert.Equal(0f, Model(enemy)["Firing"].speed);
		GameConstants.isGamePaused = false;
		Host.Step();
		Assert.Equal(1f, Model(enemy)["Firing"].speed);
		GameConstants.levelNo = 9;
		GameConstants.isGamePaused = true;
		Host.Step();
		Assert.Equal(1f, Model(enemy)["Firing"].speed);
	}

	[Fact]
	public void HeadShotCountsTheKillOncePlaysTheDeathAndRemovesTheEnemy()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		int kills = GameConstants.totalKills;
		enemy.isHitInHead = true;
		enemy.HitMe();
		// HitMe is called twice to check that the kill count and the TotalKills pref each rise by
		// exactly 1.
		enemy.HitMe();
		Assert.Equal(kills + 1, GameConstants.totalKills);
		Assert.Equal(kills + 1, PlayerPrefs.GetInt("TotalKills"));
		Assert.True(Model(enemy).IsPlaying("Death_Head"));
		Assert.False(enemy.transform.Find("enemyhealth").gameObject.activeSelf);
		// The enemy is still there at 1.9 seconds and gone by 2.1, so removal is expected about 2
		// seconds after the hit.
		Host.Run(1.9f);
		Assert.False(enemy == null);
		Host.Run(0.2f);
		Assert.True(enemy == null);
	}

	[Fact]
	public void EachKindOfEnemyDiesItsOwnWay()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		enemy.isHitInBody = true;
		enemy.HitMe();
		Assert.True(Model(enemy).IsPlaying("Death_Simple"));

		enemy = Setup(Enemy.EnemyType.StandAndFire);
		enemy.player.playerisfiring = true;
		// killByBlast with the player firing must kill within one Step, play Death_Head at speed
		// 1.5 and remove the enemy within 1.1 seconds.
		enemy.killByBlast = true;
		Host.Step();
		Assert.True(enemy.isHit && Model(enemy).IsPlaying("Death_Head"));
		Assert.Equal(1.5f, Model(enemy)["Death_Head"].speed);
		Host.Run(1.1f);
		Assert.True(enemy == null);

		foreach (Enemy.EnemyType type in new[] { Enemy.EnemyType.Boat, Enemy.EnemyType.Helicopter })
		{
			// Boat and Helicopter enemies get a hidden Blast object, blast audio, a lifebackbar
			// child and a disabled MissileLauncher before the hit. The hit must show the blast,
			// play its audio, disable hoMove and hide the Boat's enemyhealth or the Helicopter's
			// lifebackbar, without playing Death_Simple.
			enemy = Setup(type);
			enemy.Blast_Prefeb = Scene.Make("Blast");
			enemy.Blast_Prefeb.SetActive(false);
			enemy.blastAudio = Scene.Make("BlastAudio");
			enemy.blastAudio.AddComponent<AudioSource>();
			Scene.Make("lifebackbar", enemy.gameObject);
			enemy.gameObject.AddComponent<MissileLauncher>().enabled = false;
			enemy.isHitInBody = true;
			enemy.HitMe();
			Assert.True(enemy.Blast_Prefeb.activeSelf && enemy.blastAudio.audio.isPlaying && !enemy.GetComponent<hoMove>().enabled);
			Assert.False(enemy.transform.Find(type == Enemy.EnemyType.Boat ? "enemyhealth" : "lifebackbar").gameObject.activeSelf);
			Assert.False(Model(enemy).IsPlaying("Death_Simple"));
		}

		var wounded = new Texture2D(8, 8);
		Host.AddResource("Images/deerwounded", wounded);
		foreach (bool headshot in new[] { false, true })
		{
			// A Stand enemy whose animationName is "Run Loop" must play run_death and mirror the
			// model with an x scale of -1. Its RedDeer child gets the deerwounded texture only
			// when the shot was not a headshot, and after a Step the model sits at (0, 0, 10).
			enemy = Setup(Enemy.EnemyType.Stand);
			enemy.animationName = "Run Loop";
			GameConstants.wasHeadShot = headshot;
			enemy.HitMe();
			Assert.True(Model(enemy).IsPlaying("run_death"));
			Assert.Equal(-1f, Model(enemy).transform.localScale.x);
			Assert.Equal(headshot ? null : wounded, Model(enemy).transform.Find("RedDeer").renderer.material.mainTexture);
			Host.Step();
			Assert.Equal(new Vector3(0, 0, 10), Model(enemy).transform.position);
		}
	}

	[Fact]
	public void BodyShotsTakeTheKillPowerAndAHeadshotEmptiesTheBar()
	{
		Enemy enemy = Setup(Enemy.EnemyType.StandAndFire);
		// One body shot leaves health 4 and a bar x scale of 0.67. Precision 2 rounds both sides
		// to two places, so a value such as 4 / 6 = 0.666… passes. A headshot then empties both
		// the health and the bar and hides the bar's parent.
		enemy.decreaseHealth();
		Assert.Equal(4f, enemy.GetHealth());
		Assert.Equal(0.67f, enemy.enemyHealthBar.transform.localScale.x, 2);
		GameConstants.wasHeadShot = true;
		enemy.decreaseHealth();
		Assert.Equal(0f, enemy.GetHealth());
		Assert.Equal(0f, enemy.enemyHealthBar.transform.localScale.x);
		Assert.False(enemy.enemyHealthBar.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void TimerTogglesOncePerDurationAndIgnoresARestart()
	{
		Scene.Reset();
		Timer timer = Scene.Make("Timer").AddComponent<Timer>();
		// Duration 0.5. Nothing is due at 0.4 seconds, and the second StartTimer must not restart
		// the count, so at 0.6 seconds one toggle is ready and the first Toggle call uses it up.
		timer.SetTimeDuration(0.5f);
		timer.StartTimer();
		Host.Run(0.4f);
		Assert.False(timer.Toggle());
		timer.StartTimer();
		Host.Run(0.2f);
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		// At 1.6 seconds, toggles have fallen due at 0.5, 1.0 and 1.5. Two are still unread, so
		// two calls succeed and a third fails, for 3 in all.
		Host.Run(1f);
		Assert.True(timer.Toggle() && timer.Toggle());
		Assert.False(timer.Toggle());
		Assert.Equal(3, timer.GetToggleCount());
		// After Stop no further toggle comes, and StartTimer resets the count to 0.
		timer.Stop();
		Host.Run(1f);
		Assert.False(timer.Toggle());
		timer.StartTimer();
		Assert.Equal(0, timer.GetToggleCount());
	}
}
