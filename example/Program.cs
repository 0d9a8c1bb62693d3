// The start: does Unity's part for the game's scripts on the engine stand-in. It builds the scenes
// the scripts name in code, in their plainest form with blank placeholder art, loads one and plays
// it: dotnet run --project example [scene] [seconds]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Main registers the three scene builders and the assets the scripts load, loads one scene, then
/// plays it in one-second batches of 50 Host.Step frames. After each batch it prints which objects
/// appeared, vanished or moved, how many Missile components exist, whether the main camera shook,
/// and GameConstants.isGameOver.
/// </summary>
static class Program
{
	/// <summary>
	/// The parent is set before localPosition so that x, y and z count from the parent's origin;
	/// without a parent they are the world position.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The pivot (0.5, 0.5) centres the sprite; the texture stays blank, because the scenes need
	/// only its size.
	/// </summary>
	static Sprite Blank(int width, int height) { return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f)); }

	/// <summary>
	/// Each clip is added under its own name, so Play with that name finds it; the Animation is
	/// returned so the caller can chain Play.
	/// </summary>
	static Animation Clips(GameObject model, params string[] names)
	{
		var animation = model.AddComponent<Animation>();
		foreach (string clip in names) animation.AddClip(new AnimationClip { name = clip }, clip);
		return animation;
	}

	static void Loading()
	{
		var loading = Make("Loading");
		// Places Block0, Block1 and Block2 at x = -1, 0 and 1 (i - 1) under Loading.
		for (int i = 0; i < 3; i++) Make("Block" + i, loading, i - 1);
		loading.AddComponent<LoadingScript>();
	}

	static void MainMenu()
	{
		var camera = Make("Main Camera", null, 0, 0, -10);
		// Tagged MainCamera so that Camera.main finds it, both for the scripts and for Main's
		// shake check.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var vehicles = Make("Vehicles").AddComponent<MainMenuVehicles>();
		vehicles.spawnPoints = new GameObject[4];
		vehicles.vehicles = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Spawn points 0 and 3 sit at x = -30 and points 1 and 2 at x = 30, with z = 10, 15,
			// 20 and 25 for i = 0 to 3.
			vehicles.spawnPoints[i] = Make("SpawnPoint" + i, null, i == 0 || i == 3 ? -30 : 30, 0, 10 + 5 * i);
			vehicles.vehicles[i] = Make("Vehicle" + i);
			vehicles.vehicles[i].SetActive(false);
		}
		var play = Make("PlayButton", camera, 0, -2, 10);
		Button button = play.AddComponent<Button>();
		// The shown sprite and texture1 are one and the same Sprite; texture2 is a second blank of
		// the same size.
		play.AddComponent<SpriteRenderer>().sprite = button.texture1 = Blank(200, 80);
		button.texture2 = Blank(200, 80);
		button.hasTexture = true;
		Demo demo = Make("Demo").AddComponent<Demo>();
		demo.background = new Texture2D(960, 640);
		demo.button = new Texture2D(80, 80);
		var logo = Make("Logo");
		logo.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 300, 100);
		logo.AddComponent<MultiresolutionObject>();
	}

	static void Level5()
	{
		var rig = Make("Player", null, 0, 1, 0);
		rig.tag = "PlayerCollider";
		rig.AddComponent<SphereCollider>().radius = 1;
		// Named by GameConstants.SelectedWeaponName because LauncherMissile.StartIgnition looks
		// the weapon up with GameObject.Find by that name and takes its FPS component.
		var weapon = Make(GameConstants.SelectedWeaponName, rig);
		FPS fps = weapon.AddComponent<FPS>();
		// The camera sits at local zero under the weapon, so any nonzero local position means
		// FPS.shakeHelicopter is jittering it, which Main reports as view shaking.
		fps.playerCamera = Make("PlayerCamera", weapon);
		fps.playerCamera.tag = "MainCamera";
		fps.playerCamera.AddComponent<Camera>();
		// EnemyFiring.CreateTimer finds this object by the Timer tag and copies it as a template,
		// so it must exist before the Enemy's EnemyFiring runs Start.
		Make("Timer").tag = "Timer";
		GameObject.FindGameObjectWithTag("Timer").AddComponent<Timer>();

		var hud = Make("HUDCamera", null, 0, 100, 0);
		hud.tag = "HUDCamera";
		hud.AddComponent<Camera>().orthographic = true;
		var dialog = Make("GameOverDialog", hud, 0, 0, 10);
		fps.gameOverDialog = dialog.AddComponent<GameOverDialog>();
		foreach (string name in new[] { "gameover_failed_bg", "gameover_complete_bg", "gameover_button_next", "gameover_button_restart" })
		{
			// Puts the next button at x = 2, the restart button at x = -2 and both backgrounds at
			// 0, each 1 unit in front of the dialog; all four start inactive.
			var part = Make(name, dialog, name.EndsWith("next") ? 2 : name.EndsWith("restart") ? -2 : 0, 0, -1);
			// Only the two names that contain "button" get a DialogButton, its two textures and a
			// collider.
			if (name.Contains("button"))
			{
				DialogButton button = part.AddComponent<DialogButton>();
				part.AddComponent<SpriteRenderer>().sprite = button.texture1 = Blank(120, 60);
				button.texture2 = Blank(120, 60);
				button.hasTexture = true;
				part.AddComponent<SphereCollider>();
			}
			part.SetActive(false);
		}
		foreach (string name in new[] { "text_headshot_value", "text_reward_value", "text_target_objective", "text_total_points_value" })
			Make(name, dialog).AddComponent<TextMesh>();
		var headshot = Make("HeadshotText", hud, 0, 2, 10);
		headshot.AddComponent<TextMesh>().text = "HEADSHOT";
		headshot.AddComponent<MeshRenderer>();

		var enemyObject = Make("Enemy", null, 30, 0, 40);
		Enemy enemy = enemyObject.AddComponent<Enemy>();
		enemy.target_fps = rig.transform;
		enemy.currentAnimation_ = Enemy.CurrentAnimation.Idle;
		enemyObject.AddComponent<EnemyFiring>();
		enemyObject.AddComponent<hoMove>();
		// Model must stay the Enemy's first child, because EnemyFiring plays "Firing" on
		// transform.GetChild(0); for that reason the Collider and the health bar are made after
		// it.
		Clips(Make("Model", enemyObject), "Idle", "Firing", "Death_Head", "Death_Simple", "RunLoop").Play("Idle");
		var collider = Make("Collider", enemyObject, 0, 1, 0);
		collider.tag = "EnemyCollider";
		collider.AddComponent<SphereCollider>();
		enemy.enemyHealthBar = Make("bar", Make("enemyhealth", enemyObject, 0, 2.5f, 0));

		var launcherObject = Make("MissileLauncher", null, -10, 0, 40);
		MissileLauncher launcher = launcherObject.AddComponent<MissileLauncher>();
		launcher.BodyObject = Make("Body", launcherObject).transform;
		launcher.MissileLaunchers = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// The carriers go at x = -1 and 1 (i * 2 - 1) under Body, and their rigidbodies are
			// frozen in place.
			var carrier = launcher.MissileLaunchers[i] = Make("Carrier" + i, launcher.BodyObject.gameObject, i * 2 - 1, 1, 0);
			carrier.AddComponent<MissileLauncherCarriers>();
			carrier.AddComponent<SphereCollider>();
			carrier.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		// Both fields hold the same array object.
		launcher.ObjectsTobeDestroyed = launcher.MissileLaunchers;
		launcher.warningSignObject = Make("WarningSign", launcherObject, 0, 3, 0);
		launcher.LifebarBackObject = Make("lifebackbar", launcherObject, 0, 4, 0);
		Make("lifebar", launcher.LifebarBackObject);
		var explosion = Make("Explosion");
		explosion.AddComponent<DetonatorForce>();
		// The explosion stays inactive as a template for both MissileLauncher.ExplosionPrefab and
		// Missile.prefab_detonator.
		explosion.SetActive(false);
		launcher.ExplosionPrefab = explosion.transform;
		var missile = launcher.Prefab_Missile = Make("Missile");
		missile.layer = 9;
		// DetonatorForce leaves kinematic rigidbodies alone, so its push does not move this one.
		missile.AddComponent<Rigidbody>().isKinematic = true;
		missile.AddComponent<SphereCollider>();
		missile.AddComponent<Missile>().prefab_detonator = explosion;
		missile.AddComponent<LauncherMissile>();
		Make("Shell", missile).AddComponent<MeshRenderer>();
		Make("MissileCamera", missile).AddComponent<Camera>().enabled = false;
		missile.SetActive(false);

		string[] pathNames = { "personPath", "personPath2" };
		var area = Make("PersonArea").AddComponent<PersonAreaManager>();
		area.personPoints = Make("PersonPoints");
		area.Persons = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			iTweenPath path = Make("Path" + i).AddComponent<iTweenPath>();
			path.pathName = pathNames[i];
			// Each path runs through x = -20, 0 and 20, placed 5 units further in z for each path;
			// Point i sits at the first node of path i.
			path.nodes.AddRange(new[] { new Vector3(-20, 0, 20 + 5 * i), new Vector3(0, 0, 25 + 5 * i), new Vector3(20, 0, 20 + 5 * i) });
			Make("Point" + i, area.personPoints, -20, 0, 20 + 5 * i);
			var person = area.Persons[i] = Make(i == 0 ? "Walker" : "Runner");
			Person script = person.AddComponent<Person>();
			// Person 0 walks and person 1 runs; both start inactive.
			script.personType = i == 0 ? Person.Type.walk : Person.Type.run;
			var body = Make("Body", person);
			script.animator = body.AddComponent<Animator>();
			body.AddComponent<Rigidbody>();
			body.AddComponent<SphereCollider>();
			person.SetActive(false);
		}

		var herd = Make("DeerHerd", null, 0, 0, 30).AddComponent<DeerMovementScript>();
		herd.deers = new Transform[2];
		herd.movePos = new Vector3[2];
		for (int i = 0; i < 2; i++)
		{
			// The deer start at x = -10 and 10 with z = 30, and each movePos is 10 units further
			// in z.
			var deer = Make("Deer" + i, null, -10 + 20 * i, 0, 30);
			deer.AddComponent<Rigidbody>();
			deer.AddComponent<DeerAnimator>();
			var model = Make("DeerModel", deer);
			Clips(model, "Walk").Play("Walk");
			model.AddComponent<DeerAnimationScript>();
			herd.deers[i] = deer.transform;
			herd.movePos[i] = new Vector3(-10 + 20 * i, 0, 40);
		}

		var route = Make("Route");
		// The route's nodes sit at x = 0, 100 and 200 with z = 60.
		for (int i = 0; i < 3; i++) Make("Node" + i, route, 100 * i, 0, 60);
		Make("Jeep", null, 0, 0, 60).AddComponent<CustomPath>().pathObject = route;
		var follow = Make("FollowCamera", null, 0, 20, 0);
		follow.AddComponent<Camera>();
		follow.AddComponent<SmoothFollow>().target = herd.deers[0];
		Make("OilTank", null, 5, 0, 35).AddComponent<OilTank>();
	}

	static void Main(string[] args)
	{
		// Scenes must be registered before LoadLevel: Host.LoadLevel indexes its scene dictionary,
		// so an unknown name throws KeyNotFoundException.
		Host.AddScene("Loading", Loading);
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("Level5", Level5);
		Host.AddResource("Sound/head hit", new AudioClip { name = "head hit" });
		Host.AddResource("Sound/NearExplosionA", new AudioClip { name = "NearExplosionA", length = 2 });
		Host.AddResource("Images/deerwounded", new Texture2D(256, 256));
		// Built in the scene like any other object, after which AddResource takes it and its child
		// out of Host's object list, so only Resources.Load hands it out.
		var blood = new GameObject("impactBlood");
		blood.AddComponent<ParticleSystem>();
		Make("bloodDrops", blood).AddComponent<ParticleSystem>();
		Host.AddResource("3D/BulletImpacts/Resources/effects/impactBlood", blood);

		Application.LoadLevel(args.Length > 0 ? args[0] : "Loading");
		// Defaults to 8 seconds; a second argument that is not a number makes int.Parse throw.
		int seconds = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 8;
		var seen = new HashSet<GameObject>();
		var positions = new Dictionary<GameObject, Vector3>();
		for (int second = 1; second <= seconds; second++)
		{
			bool shaking = false;
			// 50 frames of Host.frameTime 0.02 make one simulated second.
			for (int frame = 0; frame < 50; frame++)
			{
				Host.Step();
				Camera main = Camera.main;
				shaking |= main != null && main.transform.localPosition != Vector3.zero && main.transform.parent != null;
			}
			// The first report lists every object as made, and it shows nothing moving because
			// positions is still empty.
			var now = new HashSet<GameObject>(Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>());
			// Only root objects present in both snapshots count, and only when their world
			// position moved more than 0.05 units over the second.
			var moved = now.Where(o => o.transform.parent == null && positions.ContainsKey(o) && Vector3.Distance(positions[o], o.transform.position) > 0.05f).ToList();
			Console.WriteLine("[" + Application.loadedLevelName + " " + second + "s] made: " + Names(now.Except(seen)) + "; gone: " + Names(seen.Except(now))
				+ "; moving: " + Names(moved) + "; missiles in flight: " + Object.FindObjectsOfType(typeof(Missile)).Length
				+ (shaking ? "; view shaking" : "") + "; game over: " + GameConstants.isGameOver);
			seen = now;
			positions = now.ToDictionary(o => o, o => o.transform.position);
		}
	}

	static string Names(IEnumerable<GameObject> objects)
	{
		// Collapses repeated names into one entry, so three objects named Node0 would print as
		// "Node0 x3".
		return string.Join(", ", objects.GroupBy(o => o.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
	}
}
