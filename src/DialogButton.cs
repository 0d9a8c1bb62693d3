/*
 * A sprite button seen through a HUD camera. On Awake it adjusts its scale and position for the
 * current screen against a reference resolution, then records the adjusted scale as its rest size.
 * Each Update it raycasts from the pointer (touches on iPhone, the mouse elsewhere) and tracks a
 * press that starts on its own collider. A press swaps to texture2 and shrinks the button with an
 * elastic iTween. Release restores texture1 and the rest size, and raises TouchDown_Click_Event if
 * the ray still hits the pressed collider.
 */
using System;
using UnityEngine;

public class DialogButton : MonoBehaviour {
	
	public bool isActive=true;
	public Sprite texture1;
	public Sprite texture2;
	public float offsetX=0.5f;
	public float offsetY=0.5f;
	/// <summary>
	/// True from a press on this collider until that press ends; it is set together with selected
	/// and cleared just before selected is nulled.
	/// </summary>
	bool isTouchDown;
	public bool hasTexture;
	public bool disabled;
	private SpriteRenderer render;
	public Camera cam;
	private Transform selected;
	
	private Vector3 oldPosition;
	private Vector3 oldScale;
	
	public float px;
	public float py;

	public int Tagging;

	public bool maintainAspectRation;

	public event Action<GameObject> TouchDown_Click_Event;
	public bool MultiresPosition=true;
	public bool MultiresScale=true;
	public int DefaultScreenHeight=640;
	public int DefaultScreenWidth=960;
	/// <summary>
	/// The resolution adjustment must come before px, py, oldPosition and oldScale are read, so the
	/// rest size and the Reset target are the adjusted values.
	/// </summary>
	void Awake(){
		if(cam==null){
			// Needs a GameObject tagged HUDCamera that carries a Camera when none is assigned in
			// the inspector; otherwise this lookup throws.
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		if(MultiresScale && MultiresPosition){
			makeMultiresolution(true,true);	
		} else if(MultiresPosition){
			makeMultiresolution(false,true);	
		} else if(MultiresScale){
			makeMultiresolution(true,false);	
		}

		// The pressed size is px-offsetX by py-offsetY: with a rest scale of 1 and the default
		// offsets of 0.5, the button tweens to 0.5 by 0.5.
		px=transform.localScale.x;
		py=transform.localScale.y;
		
		oldPosition=transform.position;
		oldScale=transform.localScale;
	}

	void Start () {
		// Cached for the sprite swaps in Update; Normal and Selected look it up again because they
		// may run before Start.
		render=(SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
	}

	/// <summary>
	/// Returns to the transform captured at the end of Awake, which already includes the
	/// multiresolution change, not to the scene-authored values.
	/// </summary>
	public void Reset () {
		transform.position=oldPosition;
		transform.localScale=oldScale;
	}
	
	public void SetActive(bool s){
		isActive=s;
	}
	
	public bool GetActive(){
		return isActive;
	}

	public void SetDisable(bool s){
	
		disabled=s;
	}
	public bool isDisabled(){
		return disabled;
	}

	public void Normal(){
		render=(SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
		if(hasTexture && render!= null)
		render.sprite=texture1;
	}
	
	public void Selected(){
		render=(SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
		if(hasTexture)
		render.sprite=texture2;
	}


	void Update () {

		// Clearing isActive stops all pointer handling, so no sprite swaps, tweens or click events
		// happen.
		if(isActive == true) {
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit rayHit;
			
			Vector2 convertedPosition = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				// All touches share the single selected and isTouchDown state, so a second touch
				// can end a press that a different finger started.
				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.GetTouch(i);					
					ray = cam.ScreenPointToRay (touch.position);
					// Only a touch that begins on this collider starts a press. The button is
					// still selected when disabled; only the sprite swap and tween are skipped.
					if (touch.phase == TouchPhase.Began) 
						if (Physics.Raycast (ray, out rayHit, 100.0f)) {		
							if (rayHit.collider.transform == transform) {
								selected = transform;
								isTouchDown = true;
								if (disabled == false) {
									if(hasTexture)
										render.sprite = texture2;
									iTween.ScaleTo (gameObject, iTween.Hash ("x", px-offsetX, "y", py-offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
					// While a selected touch moves over the button, the pressed look is
					// re-applied. Moving off the collider leaves the look unchanged until the
					// touch ends.
					if (touch.phase == TouchPhase.Moved && selected && disabled == false) {
							if (Physics.Raycast (ray, out rayHit, 100.0f)) {
									
									if (selected == rayHit.collider.transform) {
										if (isTouchDown) {
											if(hasTexture)
												render.sprite = texture2;
											iTween.ScaleTo (gameObject, iTween.Hash ("x", px-offsetX, "y", py-offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
										}
										
										else {
											
											iTween.ScaleTo (gameObject, iTween.Hash ("x", px , "y", py, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
										}
									}
								}
						
						} 
						else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && selected) {
							if (isTouchDown) {
								isTouchDown = false;
								if (disabled == false) {
									iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
									if(hasTexture)
										render.sprite = texture1;						
								}
							}
							// The tap counts only if the touch ended, not cancelled, with the ray
							// still on the selected collider, so dragging off the button before
							// lifting cancels it.
							if (touch.phase == TouchPhase.Ended && Physics.Raycast (ray, out rayHit, 100.0f)) {
									if (TouchDown_Click_Event != null && selected == rayHit.collider.transform) {
										TouchDown_Click_Event (gameObject);
									}
								}
							selected = null;
						}
				}
			}
		else {
			// The mouse path mirrors the touch path, with the button-down, held and up frames
			// standing in for the Began, Moved and Ended phases.
			if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out rayHit, 100.0f)) {
				
					if (rayHit.collider.transform == transform) {
						selected = transform;
						isTouchDown = true;
						if (disabled == false) {
							if(hasTexture)
								render.sprite = texture2;
							iTween.ScaleTo (gameObject, iTween.Hash ("x", px-offsetX, "y", py-offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));

						}
					}
			
			}
			
			if (Input.GetMouseButton (0) && selected && disabled == false) {
					if (Physics.Raycast (ray, out rayHit, 100.0f)) {
					
							if (selected == rayHit.collider.transform) {
								if (isTouchDown) {
									if(hasTexture)
										render.sprite = texture2;
									iTween.ScaleTo (gameObject, iTween.Hash ("x", px-offsetX, "y", py-offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
								}
								
								else {

									iTween.ScaleTo (gameObject, iTween.Hash ("x", px , "y", py, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
				
				} 
				else if (Input.GetMouseButtonUp (0) && selected) {
					if (isTouchDown) {
						isTouchDown = false;
						if (disabled == false) {
							iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
							if(hasTexture)
								render.sprite = texture1;						
						}
					}
					if (Physics.Raycast (ray, out rayHit, 100.0f)) {
								if (TouchDown_Click_Event != null && selected == rayHit.collider.transform) {
									TouchDown_Click_Event (gameObject);
								}
							}
					// Clearing selected ends the press, so a later release elsewhere does nothing.
					selected = null;
				}
		}
	}
	}
	
	/// <summary>
	/// Builds a screen rect with a top-left origin, so y is flipped with Screen.height. The rect is
	/// centred on the button's projected position, and its size comes from the sprite's texture
	/// rect passed through Utils.getX and Utils.getY.
	/// </summary>
	private Rect createRect() {
		return new Rect(cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2f,
		                Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2f  ,
		                Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
	}
	/// <summary>
	/// The parameters shadow the fields of the same names. Only x is rescaled by the ratio of
	/// screen aspect to reference aspect. For example, with a 960x640 reference on a 1136x640
	/// screen, the factor is 640/960*1136/640 ≈ 1.18, so the button widens by about 18%.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale,bool MultiresPosition){
			float width=Screen.width;
			float height=Screen.height;
			float oldScaleX=transform.localScale.x;
			float oldScaleY=transform.localScale.y;
			float scaleX_fromheight=oldScaleX*DefaultScreenHeight/DefaultScreenWidth*width/height;
			float scaleX_fromwidth=oldScaleY*DefaultScreenWidth/DefaultScreenHeight*width/height;
			float scaleX_fromheight_form_y=oldScaleY*DefaultScreenHeight/DefaultScreenWidth*width/height;
			float scaleY_fromheight=oldScaleY*DefaultScreenWidth/DefaultScreenHeight*height/width;
			float scaleY_fromwidth=oldScaleY*DefaultScreenHeight/DefaultScreenWidth*height/width;
			if(MultiresScale){
			if(!maintainAspectRation){
				transform.localScale=new Vector3(scaleX_fromheight,transform.localScale.y,transform.localScale.z);

				}
			else{
				// Keeping the aspect applies the same factor to y, so a 1 by 1 scale becomes about
				// 1.18 by 1.18 in the example above.
				transform.localScale=new Vector3(scaleX_fromheight,scaleX_fromheight_form_y,transform.localScale.z);
				}
			}
			if(MultiresPosition){

			// Position x gets the same factor, so on the example screen a local x of 2 moves to
			// about 2.37, while y and z stay as they are.
			float positionX_fromheight=transform.localPosition.x*DefaultScreenHeight/DefaultScreenWidth*width/height;
			transform.localPosition=new Vector3(positionX_fromheight,transform.localPosition.y,transform.localPosition.z);
			}

		}
}
