/*
 * Builds the shared fixtures for the tests. Reset clears the static game flags, input, platform
 * and screen size, then loads an empty level of the given name. Make creates named objects at
 * local positions. Player, Enemy and Missile assemble the rigs that the game scripts look up by
 * name and tag. Every test calls Reset first, because the state it clears is static and would
 * otherwise carry over from the previous test. That shared static state is also why the assembly
 * attribute runs the tests one at a time.
 */
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds the tests' scenes in their plainest form on the engine stand-in.
static class Scene
{
	// An empty level of that name, with the game state of a level in play.
	public static void Reset(string level = "Test")
	{
		// Sets the flags of a level in play: not paused, not over, no objective shown and no wrong
		// kill, with firing enabled and level 1 selected.
		GameConstants.isGamePaused = GameConstants.isGameOver = GameConstants.isShowingObjective = false;
		GameConstants.isSlowMotionBullet = GameConstants.wasHeadShot = GameConstants.isWrongKilled = false;
		GameConstants.isFireEnabled = true;
		GameConstants.levelNo = 1;
		Input.mouseButton = false;
		Input.touches = new Touch[0];
		Application.platform = RuntimePlatform.WindowsPlayer;
		Screen.width = 960;
		Screen.height = 640;
		// Registers an empty builder under the level name so LoadLevel can load it, and
		// Application.loadedLevelName then reports that name.
		Host.AddScene(level, () => { });
		Application.LoadLevel(level);
	}

	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The position is set after parenting, so x, y and z are relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A 100 × 50 sprite with a centred pivot. Each call returns a new one, so tests can tell two
	/// sprites apart with Assert.Same.
	/// </summary>
	public static Sprite Blank() { return Sprite.Create(new Texture2D(100, 50), new Rect(0, 0, 100, 50), new Vector2(0.5f, 0.5f)); }

	public static Animation Clips(GameObject model, params string[] names)
	{
		var animation = model.AddComponent<Animation>();
		// Each clip is empty and is registered under its own name so scripts can play it by name.
		foreach (string clip in names) animation.AddClip(new AnimationClip { name = clip }, clip);
		return animation;
	}

	// The player's rig with its weapon (FPS) and camera, the Timer template and the results dialog.
	public static FPS Player()
	{
		var rig = Make("Player");
		// The rig carries the PlayerCollider tag and a unit sphere collider. The FPS object is its
		// child, so FPS.transform.parent is the rig.
		rig.tag = "PlayerCollider";
		rig.AddComponent<SphereCollider>().radius = 1;
		// The weapon object is named after GameConstants.SelectedWeaponName.
		FPS fps = Make(GameConstants.SelectedWeaponName, rig).AddComponent<FPS>();
		fps.playerCamera = Make("PlayerCamera", fps.gameObject);
		fps.playerCamera.AddComponent<Camera>();
		var timer = Make("Timer");
		timer.tag = "Timer";
		timer.AddComponent<Timer>();
		// The HUD camera is orthographic and 100 units up, and the dialog sits 10 units in front
		// of it.
		var hud = Make("HUDCamera", null, 0, 100, 0);
		hud.tag = "HUDCamera";
		hud.AddComponent<Camera>().orthographic = true;
		var dialog = Make("GameOverDialog", hud, 0, 0, 10);
		fps.gameOverDialog = dialog.AddComponent<GameOverDialog>();
		foreach (string name in new[] { "gameover_failed_bg", "gameover_complete_bg", "gameover_button_next", "gameover_button_restart" })
		{
			var part = Make(name, dialog);
			// Only the two button parts get a DialogButton and a SpriteRenderer, and all four
			// parts start inactive.
			if (name.Contains("button"))
			{
				part.AddComponent<DialogButton>();
				part.AddComponent<SpriteRenderer>();
			}
			part.SetActive(false);
		}
		foreach (string name in new[] { "text_headshot_value", "text_reward_value", "text_target_objective", "text_total_points_value" })
			Make(name, dialog).AddComponent<TextMesh>();
		Make("HeadshotText", hud, 0, 0, 10).AddComponent<MeshRenderer>();
		return fps;
	}

	// An enemy 10 units ahead of the player: model (child 0), collider and health bar.
	public static Enemy Enemy(Enemy.EnemyType type, FPS player)
	{
		var go = Make("Enemy", null, 0, 0, 10);
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.enemyType = type;
		// Targets the player's rig rather than the FPS object.
		enemy.target_fps = player.transform.parent;
		go.AddComponent<EnemyFiring>();
		go.AddComponent<AudioSource>();
		go.AddComponent<hoMove>();
		var model = Make("Model", go);
		// Model is the enemy's child 0 and carries these clip names.
		Clips(model, "Idle", "Firing", "Death_Head", "Death_Simple", "RunLoop", "run_death");
		Make("RedDeer", model).AddComponent<MeshRenderer>();
		var collider = Make("Collider", go, 0, 0, 0);
		collider.tag = "EnemyCollider";
		collider.AddComponent<SphereCollider>();
		// enemyHealthBar is the inner bar, under an enemyhealth holder 2.5 units above the enemy.
		enemy.enemyHealthBar = Make("bar", Make("enemyhealth", go, 0, 2.5f, 0));
		return enemy;
	}

	// MissileLauncher's missile prefab, inactive, and its explosion.
	public static GameObject Missile(float z)
	{
		// Registers the explosion sound as a resource with a length of 1 s.
		Host.AddResource("Sound/NearExplosionA", new AudioClip { length = 1 });
		var explosion = Make("Explosion", null, 0, 50, 0);
		// The explosion is placed 50 units up, and its force power is set to 0.
		explosion.AddComponent<DetonatorForce>().power = 0;
		var missile = Make("Missile", null, 0, 0, z);
		missile.layer = 9;
		// Kinematic, so physics does not move it and only scripts do.
		missile.AddComponent<Rigidbody>().isKinematic = true;
		missile.AddComponent<SphereCollider>();
		missile.AddComponent<Missile>().prefab_detonator = explosion;
		missile.AddComponent<LauncherMissile>();
		Make("Shell", missile).AddComponent<MeshRenderer>();
		Make("MissileCamera", missile).AddComponent<Camera>();
		// Returned inactive. The launcher uses it as a prefab, and the direct missile tests
		// activate it themselves before ignition.
		missile.SetActive(false);
		return missile;
	}
}
