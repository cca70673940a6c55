/*
 * Sizes and places two 2D trigger boxes just outside the top and bottom of the main camera's view
 * when the scene starts.
 */
using UnityEngine;

public class TriggersSetup : MonoBehaviour {

	public BoxCollider2D topTrigger;
	public BoxCollider2D bottomTrigger;
	
	// Use this for initialization
	void Start () {
		// The width is the world x of a point twice the screen width to the right. For a camera
		// centred on world x 0, that is one and a half view widths. The height is 1 unit.
		topTrigger.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*2,0,0)).x, 1);
		// The top trigger's centre sits 1 unit above the world y of the screen's top edge.
		topTrigger.center = new Vector2(0, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + 1);
		
		bottomTrigger.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*2,0,0)).x, 1);
		// The bottom trigger's centre sits 5 units below the world y of the screen's bottom edge.
		bottomTrigger.center = new Vector2(0, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - 5);
	}
}
