/*
 * Checks the world's moving actors and props: bystanders walking iTween paths and the wrong-kill
 * failure, deer walking to fixed places, a path mover, two follow cameras and the oil tank's hit
 * count. Each test resets the level and builds inactive templates or plain objects. It then
 * advances time and compares positions, headings and flags against values derived from the set-up
 * distances and speeds.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void BystandersWalkTheirPathsAndAWrongKillFailsTheLevel()
	{
		Scene.Reset("Level5");
		FPS player = Scene.Player();
		PersonAreaManager area = Scene.Make("Area").AddComponent<PersonAreaManager>();
		area.personPoints = Scene.Make("Points");
		area.Persons = new GameObject[2];
		string[] paths = { "personPath", "personPath2" };
		for (int i = 0; i < 2; i++)
		{
			iTweenPath path = Scene.Make("Path" + i).AddComponent<iTweenPath>();
			// The path names personPath and personPath2 pair with persons 0 and 1, and each path
			// runs from x = 0 to x = 20.
			path.pathName = paths[i];
			path.nodes.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 0) });
			// Spawn points sit at (0, 0, 5) and (5, 0, 5).
			Scene.Make("Point" + i, area.personPoints, 5 * i, 0, 5);
			var person = area.Persons[i] = Scene.Make("Person" + i);
			Person script = person.AddComponent<Person>();
			script.personType = i == 0 ? Person.Type.walk : Person.Type.run;
			var body = Scene.Make("Body", person);
			script.animator = body.AddComponent<Animator>();
			body.AddComponent<Rigidbody>();
			// The templates stay inactive, and the clones named (Clone) are the ones the test
			// checks.
			person.SetActive(false);
		}
		Host.Step();
		Person walker = GameObject.Find("Person0(Clone)").GetComponent<Person>(), runner = GameObject.Find("Person1(Clone)").GetComponent<Person>();
		// The runner starts on the second point, (5, 0, 5).
		Assert.Equal(new Vector3(5, 0, 5), runner.transform.position);
		// The expected starting headings are 280 degrees for the walker and 245 for the runner.
		Assert.Equal(280f, walker.transform.eulerAngles.y, 1);
		Assert.Equal(245f, runner.transform.eulerAngles.y, 1);
		// After 2 s the walker is 1.5 to 3 units along x and the runner is further on. The walker
		// faces +x, and its body stays kinematic.
		Host.Run(2f);
		Assert.InRange(walker.transform.position.x, 1.5f, 3f);
		Assert.True(runner.transform.position.x > walker.transform.position.x);
		Assert.True(walker.transform.forward.x > 0.99f);
		Assert.True(walker.GetComponentsInChildren<Rigidbody>()[0].isKinematic);
		// Hitting a bystander must set the wrong-kill and game-over flags, disable the animator,
		// make the body non-kinematic and show the failed background.
		walker.HitMe();
		Host.Step();
		Assert.True(GameConstants.isWrongKilled && GameConstants.isGameOver);
		Assert.False(walker.animator.enabled || walker.GetComponentsInChildren<Rigidbody>()[0].isKinematic);
		Assert.True(player.gameOverDialog.transform.Find("gameover_failed_bg").gameObject.activeSelf);
		// After the kill, the root must stay where it fell.
		Vector3 fallen = walker.transform.position;
		Host.Run(0.5f);
		Assert.Equal(fallen, walker.transform.position);
	}

	[Fact]
	public void DeerStopTheirAnimationAndWalkToTheirPlacesAtTwoUnitsASecond()
	{
		Scene.Reset();
		DeerMovementScript herd = Scene.Make("Herd").AddComponent<DeerMovementScript>();
		var deer = Scene.Make("Deer");
		deer.AddComponent<Rigidbody>();
		deer.AddComponent<DeerAnimator>();
		Scene.Clips(Scene.Make("Model", deer), "Walk").Play("Walk");
		herd.deers = new[] { deer.transform };
		// One deer with one target 10 units ahead.
		herd.movePos = new[] { new Vector3(0, 0, 10) };
		// At 2 units a second, 2.5 s gives z ≈ 5, checked between 4.7 and 5.1. By 5.5 s the 10
		// units are covered and the deer rests exactly on the target.
		Host.Run(2.5f);
		// Besides moving, the deer's body must become kinematic and the Walk clip started above
		// must stop.
		Assert.True(deer.rigidbody.isKinematic);
		Assert.False(deer.transform.GetChild(0).animation.IsPlaying("Walk"));
		Assert.InRange(deer.transform.position.z, 4.7f, 5.1f);
		Host.Run(3f);
		Assert.Equal(new Vector3(0, 0, 10), deer.transform.position);
	}

	[Fact]
	public void PathMoverReadsItsPathOnceAndMovesAlongIt()
	{
		Scene.Reset();
		var path = Scene.Make("Path");
		Scene.Make("A", path);
		// The waypoints are A (0, 0, 0), B (40, 0, 0) and C (40, 0, 40).
		Scene.Make("B", path, 40, 0, 0);
		Scene.Make("C", path, 40, 0, 40);
		CustomPath mover = Scene.Make("Mover").AddComponent<CustomPath>();
		mover.pathObject = path;
		Host.Step();
		// Moving C after the first step must not change the route, so the mover still ends at (40,
		// 0, 40).
		path.transform.GetChild(2).position = new Vector3(0, 0, 100);
		Host.Run(0.5f);
		// x ≈ 20 after 0.5 s means about 40 units a second, so the 80-unit route ends within the
		// 2.5 s total.
		Assert.InRange(mover.transform.position.x, 19f, 22f);
		Host.Run(2f);
		Assert.Equal(new Vector3(40, 0, 40), mover.transform.position);
	}

	[Fact]
	public void FollowCamerasTrackTheirTargets()
	{
		Scene.Reset();
		var target = Scene.Make("Target", null, 5, 0, 5);
		// A 90-degree yaw points the target's forward along +x.
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		SmoothFollow smooth = Scene.Make("Smooth", null, 0, 10, 0).AddComponent<SmoothFollow>();
		smooth.target = target.transform;
		FollowTransform follow = Scene.Make("Follow").AddComponent<FollowTransform>();
		follow.targetTransform = target.transform;
		follow.faceForward = true;
		Host.Step();
		// SmoothFollow sits over the target at its own height of 10 and looks straight down.
		// FollowTransform copies the target's position and, with faceForward, its +x forward.
		Assert.Equal(new Vector3(5, 10, 5), smooth.transform.position);
		Assert.True(Vector3.Dot(smooth.transform.forward, Vector3.down) > 0.99f);
		Assert.Equal(target.transform.position, follow.transform.position);
		Assert.True(Vector3.Dot(follow.transform.forward, Vector3.right) > 0.99f);
		smooth.SetTarget(Scene.Make("Other", null, -3, 2, 7).transform);
		// SetTarget repositions at once, keeping height 10 rather than taking the new target's y
		// of 2.
		Assert.Equal(new Vector3(-3, 10, 7), smooth.transform.position);
	}

	[Fact]
	public void OilTankBlowsOnTheThirdHitOnly()
	{
		Scene.Reset();
		OilTank tank = Scene.Make("Tank").AddComponent<OilTank>();
		Host.Step();
		// Only the third DoDamage call reports true, and the fourth returns false again.
		Assert.Equal(new[] { false, false, true, false }, new[] { tank.DoDamage(), tank.DoDamage(), tank.DoDamage(), tank.DoDamage() });
	}
}
