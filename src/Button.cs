using UnityEngine;

/*
 * This Class is to create tapable button and call event associated with this instance of button
 * 
*/
public class Button : MonoBehaviour {			// Button Class
	
	public Sprite texture1;				//store texture used to display at normal state
	public Sprite texture2;				//store texture used to display at pressed state
	public bool hasTexture;				//use to track type of button either based on image type or simple text on mesh
	private bool isActive = true;		//use to track if button is active or not
	private bool isTouchDown;			//use to track if button is tapped or touch
	private SpriteRenderer render;		//use to store reference of SpriteRenderer associated with this button

	private float px ;					//use to store origional position of button on x axis	
	private float py ;					//use to store origional position of button on y axis	
	public event System.Action TouchDown_Click_Event; // Event variable to call mouse down/touch event
	
	void Start () {
		// Every button forces landscape left orientation when it starts.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Utils.makeMultiresObject(transform);				// Calling make multiresolution function to make button available for all resolution
		// The starting scale is saved so each press-grow effect can return to exactly this size.
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
	}
	
	public void SetActive(bool s)
	{
		isActive=s;
	}
	public bool GetActive()
	{
		return isActive;
	}
	void Update () {
		if(isActive){
			// Mouse y is flipped to match the top-left origin used by the Rect from createRect.
			Vector2 mp = new Vector2(Input.mousePosition.x,Screen.height -Input.mousePosition.y);			
			if(Input.GetMouseButtonDown(0))
			{
				if(createRect().Contains(mp))
				{			
					// Only a press that began on the button arms it; dragging onto it later will
					// not.
					isTouchDown=true;
					
					if(hasTexture)
						render.sprite=texture2;
						 
					
					iTween.ScaleTo(gameObject, iTween.Hash("x", px+0.05f, "y",py+0.05f, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}		
			}
			
			if(Input.GetMouseButton(0))
			{
				if(createRect().Contains(mp) && isTouchDown)
				{	
					if(hasTexture)
						render.sprite=texture2;
					
					iTween.ScaleTo(gameObject, iTween.Hash("x", px+0.05f, "y",py+0.05f, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					
				}
				else
				{
					// While held outside the button it shrinks back as feedback that release will
					// not click.
					iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y",py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					
				}
			}
			
			else if(Input.GetMouseButtonUp(0))
			{
				// The normal sprite is restored on every release, even one outside the button.
				if(hasTexture)
					render.sprite =texture1;
				
				bool wasTouchDown = isTouchDown;
				if(isTouchDown)
				{
					isTouchDown=false;
					iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y",py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}

				// The click requires the press to have armed it and the release to land inside the
				// rect, and listeners are checked for null first.
				if(createRect().Contains(mp) && wasTouchDown)
				{
					if(TouchDown_Click_Event!=null)
						TouchDown_Click_Event();
				}		
			}
		}
	}
	private Rect createRect()
	{
							// The rect is centred on the object's screen position, with sprite
							// size scaled through Utils for the current resolution.
							float x =Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2;
							float y = Screen.height-Camera.main.WorldToScreenPoint(transform.position).y- Utils.getY(render.sprite.rect.height) / 2;
							float width = Utils.getX(render.sprite.rect.width);
							float height = Utils.getY(render.sprite.rect.height);
		return new Rect(x,y,width,height);
	}
}
