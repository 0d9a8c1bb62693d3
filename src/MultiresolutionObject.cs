using UnityEngine;

//This class is used to scale the gui texture to the screen resolution
public class MultiresolutionObject : MonoBehaviour {

	private GUITexture texture;

	/// <summary>
	/// Runs once. x and width go through getX, y and height through getY, so later resolution
	/// changes are not applied.
	/// </summary>
	void Start () {

		texture = transform.GetComponent<GUITexture>();
		texture.pixelInset = new Rect(Utils.getX(texture.pixelInset.x), 
		                               Utils.getY(texture.pixelInset.y), 
		                               Utils.getX(texture.pixelInset.width), 
		                               Utils.getY(texture.pixelInset.height));
	}
}
