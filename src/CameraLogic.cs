/*
 * Moves the main camera along x after a target and, after game over, fades a full-screen blood
 * texture out. In the "Multiplayer" scene the target is whichever ninja is further right and the
 * game-over flag comes from MultiplayerGameplayLogic. In any other scene the flag comes from
 * GameplayLogic, and target must be assigned in the Inspector.
 */
using UnityEngine;

public class CameraLogic : MonoBehaviour
{
	public Transform target;
	public Texture2D bloodTexture;

	private float alpha;
	/// <summary>
	/// Lower GUI.depth draws on top, so -1000 puts the overlay above other OnGUI output.
	/// </summary>
	private int drawDepth = -1000;

	bool blood = true;

	// Use this for initialization
	void Start () 
	{
		alpha = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		if(Application.loadedLevelName == "Multiplayer")
		{
			if(!MultiplayerGameplayLogic.gameOver)
			{
				// When both ninjas share the same x, the else branch picks "Multiplayer Ninja".
				if(GameObject.Find("Multiplayer Ninja").transform.position.x > GameObject.Find("Multiplayer Ninja Blue").transform.position.x)
				{
				target = GameObject.Find("Multiplayer Ninja").transform;
				}
				else if(GameObject.Find("Multiplayer Ninja Blue").transform.position.x > GameObject.Find("Multiplayer Ninja").transform.position.x)
				{
				target = GameObject.Find("Multiplayer Ninja Blue").transform;
				}
				else
				{
				target = GameObject.Find("Multiplayer Ninja").transform;
				}

			Camera.main.transform.position = new Vector3(target.position.x + 1.69f, Camera.main.transform.position.y, -10);
			}
			
			else
			{
				// The first game-over frame sets alpha to 1. The next frame sees alpha == 1,
				// clears blood, and starts subtracting 0.005 per frame, so the fade lasts 200
				// frames (about 3.3 s at 60 fps).
				if(alpha == 1)
				{
					blood = false;
				}

				else if(blood == true)
				{
					alpha = 1;
				}

				if(blood == false)
				{
				alpha -= 0.005f;
				}
			}
		}

		else
		{
			if(!GameplayLogic.gameOver)
			{
				Camera.main.transform.position = new Vector3(target.position.x + 1.69f, Camera.main.transform.position.y, -10);
			}
			
			else
			{
				if(alpha == 1)
				{
					blood = false;
				}
				
				else if(blood == true)
				{
					alpha = 1;
				}
				
				if(blood == false)
				{
					alpha -= 0.005f;
				}
			}
		}
	}

	void OnGUI()
	{
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), bloodTexture);
	}
}
