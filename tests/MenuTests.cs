/*
 * Checks the loading screen, the main-menu vehicles, the tap and dialog buttons, the game-over
 * dialog and resolution scaling. Each is built in the default 960 × 640 scene, fed mouse or touch
 * input, and run forward in time. MakeButton and MakeDialogButton each reset the scene and return
 * their button after one step. Mouse sets the pointer state before running time, so the button
 * sees each input during that run. The press-and-release sequences expect a click only when both
 * the press and the release land on the button.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LoadingPulsesTheBlocksInTurnThenLoadsTheMainMenu()
	{
		Scene.Reset();
		var loading = Scene.Make("Loading");
		for (int i = 0; i < 3; i++) Scene.Make("Block" + i, loading);
		loading.AddComponent<LoadingScript>();
		// Registers MainMenu with a builder that creates a Menu object, so finding Menu later
		// proves that level was loaded.
		Host.AddScene("MainMenu", () => Scene.Make("Menu"));
		// Cumulative checkpoints: at 0.48 s block 0 is pulsed and block 1 untouched; at 0.98 s
		// block 1 is pulsed; at 1.48 s block 2 is pulsed, block 0 is back near 1 and the level is
		// unchanged; at 5.08 s MainMenu is loaded.
		Host.Run(0.48f);
		Assert.True(loading.transform.GetChild(0).localScale.x > 1.05f);
		Assert.Equal(1f, loading.transform.GetChild(1).localScale.x);
		Host.Run(0.5f);
		Assert.True(loading.transform.GetChild(1).localScale.x > 1.05f);
		Host.Run(0.5f);
		Assert.True(loading.transform.GetChild(2).localScale.x > 1.05f);
		Assert.Equal(1f, loading.transform.GetChild(0).localScale.x, 1);
		Assert.Equal("Test", Application.loadedLevelName);
		Host.Run(3.6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Menu"));
	}

	[Fact]
	public void MenuVehiclesFaceTheirWayAndDriveForwardEachFrame()
	{
		Scene.Reset();
		MainMenuVehicles menu = Scene.Make("Vehicles").AddComponent<MainMenuVehicles>();
		menu.spawnPoints = new GameObject[4];
		menu.vehicles = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Spawn points sit at z = 0, 10, 20 and 30. The cars are inactive templates, and the
			// test looks for the clones named (Clone).
			menu.spawnPoints[i] = Scene.Make("Spawn" + i, null, 0, 0, 10 * i);
			menu.vehicles[i] = Scene.Make("Car" + i);
			menu.vehicles[i].SetActive(false);
		}
		Host.Step();
		Host.Step();
		// Expected headings per spawn are 90, 270, 270 and 90 degrees. After two steps each clone
		// has moved 0.16 along its facing, which is +x for 90 and -x for 270, while z stays on its
		// spawn point.
		float[] headings = { 90, 270, 270, 90 };
		for (int i = 0; i < 4; i++)
		{
			GameObject car = GameObject.Find("Car" + i + "(Clone)");
			Assert.Equal(headings[i], car.transform.eulerAngles.y, 2);
			Assert.Equal(headings[i] == 90 ? 0.16f : -0.16f, car.transform.position.x, 3);
			Assert.Equal(10f * i, car.transform.position.z, 3);
		}
	}

	static Button MakeButton()
	{
		Scene.Reset();
		var camera = Scene.Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Ten units in front of the camera, so the screen centre lands on it.
		var go = Scene.Make("Button", camera, 0, 0, 10);
		Button button = go.AddComponent<Button>();
		// texture1 starts as the shown sprite, and texture2 is the sprite expected while the
		// button is pressed.
		go.AddComponent<SpriteRenderer>().sprite = button.texture1 = Scene.Blank();
		button.texture2 = Scene.Blank();
		button.hasTexture = true;
		Host.Step();
		return button;
	}

	static void Mouse(float x, float y, bool held, float seconds = 0.02f)
	{
		// Sets the pointer position and button state, then runs for the given time, 0.02 s by
		// default.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButton = held;
		Host.Run(seconds);
	}

	[Fact]
	public void TapButtonClicksOnAPressAndReleaseInside()
	{
		Button button = MakeButton();
		int clicks = 0;
		button.TouchDown_Click_Event += () => clicks++;
		// 480, 320 is the centre of the 960 × 640 screen set by Scene.Reset.
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Mouse(480, 320, true, 0.3f);
		Assert.Same(button.texture2, button.GetComponent<SpriteRenderer>().sprite);
		Assert.True(button.transform.localScale.x > 1.02f);
		Mouse(480, 320, false);
		Assert.Equal(1, clicks);
		Assert.Same(button.texture1, button.GetComponent<SpriteRenderer>().sprite);
		// A press on the button that is released far away must not add a click.
		Mouse(490, 320, true);
		Mouse(10, 10, false);
		Assert.Equal(1, clicks);
	}

	static DialogButton MakeDialogButton(int width = 960)
	{
		Scene.Reset();
		// Screen width drives the dialog button's fitted scale, and the default 960 gives 1.
		Screen.width = width;
		var camera = Scene.Make("HUDCamera");
		camera.tag = "HUDCamera";
		camera.AddComponent<Camera>().orthographic = true;
		var go = Scene.Make("OK", camera, 1, 0, 5);
		DialogButton button = go.AddComponent<DialogButton>();
		go.AddComponent<SpriteRenderer>().sprite = button.texture1 = Scene.Blank();
		button.texture2 = Scene.Blank();
		button.hasTexture = true;
		go.AddComponent<SphereCollider>().radius = 0.4f;
		Host.Step();
		return button;
	}

	/// <summary>
	/// Projects the button's world position through its camera to get the pointer coordinates that
	/// land on it.
	/// </summary>
	static Vector3 OnScreen(DialogButton button) { return button.cam.WorldToScreenPoint(button.transform.position); }

	[Fact]
	public void DialogButtonFitsTheScreenAndClicksWithItsObject()
	{
		DialogButton button = MakeDialogButton(1136);
		// 1136 / 960 ≈ 1.18, and both the scale and the local x of 1 are multiplied by that ratio.
		Assert.Equal(1.18f, button.transform.localScale.x, 2);
		Assert.Equal(1.18f, button.transform.localPosition.x, 2);
		var clicked = new List<GameObject>();
		button.TouchDown_Click_Event += clicked.Add;
		Vector3 at = OnScreen(button);
		Mouse(at.x, at.y, true, 0.3f);
		Assert.Same(button.texture2, button.GetComponent<SpriteRenderer>().sprite);
		// While pressed, the button shrinks below its fitted 1.18 scale.
		Assert.True(button.transform.localScale.x < 1.1f);
		Mouse(at.x, at.y, false);
		// The event passes the clicked button's own object, exactly once.
		Assert.Equal(new[] { button.gameObject }, clicked);
		Assert.Same(button.texture1, button.GetComponent<SpriteRenderer>().sprite);

		// A button whose Start has not run yet must still show texture2 when Selected is called.
		DialogButton fresh = Scene.Make("Fresh").AddComponent<DialogButton>();
		fresh.gameObject.AddComponent<SpriteRenderer>();
		fresh.hasTexture = true;
		fresh.texture2 = button.texture2;
		fresh.Selected();
		Assert.Same(fresh.texture2, fresh.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void DialogButtonIgnoresStrayPressesKeepsADisabledLookAndTakesTouches()
	{
		DialogButton button = MakeDialogButton();
		int clicks = 0;
		button.TouchDown_Click_Event += o => clicks++;
		Vector3 at = OnScreen(button);
		// Press inside, drag out and release outside; then press outside, drag in and release
		// inside. Neither sequence counts as a click.
		Mouse(at.x, at.y, true);
		Mouse(10, 10, true);
		Mouse(10, 10, false);
		Mouse(10, 10, true);
		Mouse(at.x, at.y, true);
		Mouse(at.x, at.y, false);
		Assert.Equal(0, clicks);

		// While disabled, a press keeps texture1 and scale 1, yet the test expects the release to
		// raise the event.
		button.SetDisable(true);
		Mouse(at.x, at.y, true, 0.5f);
		Assert.Same(button.texture1, button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Mouse(at.x, at.y, false);
		Assert.Equal(1, clicks);

		button.SetDisable(false);
		// On IPhonePlayer the button reads Input.touches. A Began touch presses it, and an Ended
		// touch at the same point clicks it.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
		Host.Run(0.3f);
		Assert.Same(button.texture2, button.GetComponent<SpriteRenderer>().sprite);
		Assert.True(button.transform.localScale.x < 0.9f);
		Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Ended } };
		Host.Step();
		Assert.Equal(2, clicks);

		// Reset must restore scale 1 from any value.
		button.transform.localScale = new Vector3(3, 3, 3);
		button.Reset();
		Assert.Equal(1f, button.transform.localScale.x);
	}

	[Fact]
	public void GameOverDialogShowsOneBackgroundAndTheRestartButton()
	{
		Scene.Reset();
		GameOverDialog dialog = Scene.Player().gameOverDialog;
		Host.Step();
		// Both backgrounds are looked up before Show, while they are still inactive children.
		GameObject complete = dialog.transform.Find("gameover_complete_bg").gameObject, failed = dialog.transform.Find("gameover_failed_bg").gameObject;
		dialog.Show(true);
		Assert.True(complete.activeSelf && !failed.activeSelf && dialog.restartButton.gameObject.activeSelf);
		dialog.Show(false);
		Assert.True(!complete.activeSelf && failed.activeSelf && dialog.restartButton.gameObject.activeSelf);
		dialog.Hide();
		Assert.False(dialog.gameObject.activeSelf);
		// After Hide the setters still write into the TextMesh children. Transform.Find reaches
		// them even though the dialog is inactive.
		dialog.SetHeadshotText(12);
		dialog.SetRewardValue("500");
		dialog.SetTargetObjectiveText("Kill 3");
		dialog.SetTotalPoints("900");
		string[] texts = { "12", "500", "Kill 3", "900" };
		string[] names = { "text_headshot_value", "text_reward_value", "text_target_objective", "text_total_points_value" };
		for (int i = 0; i < 4; i++) Assert.Equal(texts[i], dialog.transform.Find(names[i]).GetComponent<TextMesh>().text);
		// GetHeadshots returns the number passed to SetHeadshotText.
		Assert.Equal(12, dialog.GetHeadshots());
	}

	[Fact]
	public void ScreenScalingFitsTheDesignScreen()
	{
		Scene.Reset();
		// 1920 × 1280 is twice the 960 × 640 layout, so every rectangle doubles.
		Screen.width = 1920;
		Screen.height = 1280;
		var logo = Scene.Make("Logo");
		GUITexture texture = logo.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(10, 20, 300, 100);
		logo.AddComponent<MultiresolutionObject>();
		Demo demo = Scene.Make("Demo").AddComponent<Demo>();
		demo.background = new Texture2D(960, 640);
		demo.button = new Texture2D(80, 40);
		Host.Step();
		// The inset (10, 20, 300, 100) doubled gives (20, 40, 600, 200).
		Assert.Equal(new Rect(20, 40, 600, 200), texture.pixelInset);
		// GUI.draws holds rectangle and texture pairs. The 960 × 640 background fills the doubled
		// screen, and the 80 × 40 button is drawn as 160 × 80 at x = 160.
		Assert.Equal(new Rect(0, 0, 1920, 1280), GUI.draws[0].Key);
		Assert.Same(demo.background, GUI.draws[0].Value);
		Assert.Equal(new Rect(160, 0, 160, 80), GUI.draws[1].Key);
	}
}
