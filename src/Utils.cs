using UnityEngine;

/// <summary>
/// Sizes laid out for the 960x640 design screen, scaled to the current screen.
/// </summary>
public static class Utils {

	public static float getX(float x)
	{
		return x * Screen.width / 960f;
	}

	public static float getY(float y)
	{
		return y * Screen.height / 640f;
	}

	// Fits the x scale and x position to the screen's aspect, as DialogButton.makeMultiresolution does.
	public static void makeMultiresObject(Transform t)
	{
		float aspect = 640f / 960f * Screen.width / Screen.height;
		t.localScale = new Vector3(t.localScale.x * aspect, t.localScale.y, t.localScale.z);
		t.localPosition = new Vector3(t.localPosition.x * aspect, t.localPosition.y, t.localPosition.z);
	}
}
