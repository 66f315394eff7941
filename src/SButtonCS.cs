/*
 * Turns touches on this GUITexture into motorbike input. Each frame it looks for the Controller2D
 * on the object named Moto until one is found. While the terrain logic is not in its dead state,
 * it swaps the button texture and sets the controller's horizontal, vertical and space values
 * according to this object's name. It clears those values when a touch ends.
 */
using UnityEngine;

public class SButtonCS : MonoBehaviour {
	public MyTerrain ter;
	public Texture2D upState;
	public Texture2D downState;
	
	private GUITexture g;
	
	public bool ButtonPressed;
	
	public Controller2D control;
	
	public SButtonCS sbtn;
	// Use this for initialization
	void Start () {
		ter = GameObject.Find ("Main Camera").GetComponent<MyTerrain>();
		g = GetComponent <GUITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Returns early until an object named Moto exists, so nothing runs before the bike is in
		// the scene.
		if (control == null) {
			
			GameObject moto = GameObject.Find ("Moto");
			if(moto == null){
				return;
			}
			control = moto.GetComponent<Controller2D> ();
			
		}
		if (ter.DeadTime == false) {
			if (Input.touches.Length > 0) {
				foreach (Touch touch in Input.touches) {
					GUITexture texture = this.gameObject.GetComponent<GUITexture>();
					Rect position = texture.pixelInset;
					// Each touch overwrites the texture in turn, so with several touches the last
					// one in the array decides the shown state.
					if(touch.position.x>=position.x && touch.position.x<=position.x+position.width && touch.position.y>=position.y && touch.position.y<=position.y+position.height)
					{
						g.GetComponent<GUITexture>().texture = downState;
					}
					else
					{
						g.GetComponent<GUITexture>().texture = upState;
					}
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
						if (g.GetComponent<GUITexture>().HitTest(touch.position)) {
							// The linked sbtn is switched off while this button is held and
							// switched back on when a touch ends.
							sbtn.enabled = false;
							g.GetComponent<GUITexture>().texture = downState;
							
							control = GameObject.Find ("Moto").GetComponent<Controller2D> ();
							if (this.gameObject.name == "Up") {
								control.horizontal = -1;	
							} else if (this.gameObject.name == "Down") {
								control.horizontal = 1;
							}
							if (this.gameObject.name == "Right") {
								control.vertical = 1;
								control.space = 0;
							} else if (this.gameObject.name == "Left") {
								control.space = 1;
								control.vertical = 0;
							}
							ButtonPressed = true;
						}
					}
					// Any touch that ends clears this button's axis values, wherever that touch
					// is.
					if (touch.phase == TouchPhase.Ended)
					{
						sbtn.enabled = true;
						g.GetComponent<GUITexture>().texture = upState;
						control = GameObject.Find ("Moto").GetComponent<Controller2D> ();
						if (this.gameObject.name == "Up") {
							control.horizontal = 0;	
						} else if (this.gameObject.name == "Down") {
							control.horizontal = 0;
						}
						if (this.gameObject.name == "Right") {
							control.vertical = 0;
							control.space = 0;
						} else if (this.gameObject.name == "Left") {
							control.space = 0;
							control.vertical = 0;
						}
						ButtonPressed = false;
					}
				}
			}
		} else {
			g.GetComponent<GUITexture>().texture = upState;
		}
	}
	
	public bool isButtonDown()
	{
		return ButtonPressed;
	}
}
