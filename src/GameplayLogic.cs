/*
 * Runs the single-player ninja: a frame-counted countdown, then constant rightward motion with
 * tap-to-flip gravity, and speed-ups as the score grows. Update decrements timer and sets the
 * countdown text, and OnGUI shows it. Once timer reaches 0, OnGUI sets gameStart, and from then on
 * Update handles touches and physics. gameOver, gameStart, upsideDown and timer are static, so
 * Start resets them on each load, and CameraLogic reads gameOver.
 */
using UnityEngine;
using System.Collections;

public class GameplayLogic : MonoBehaviour {

	public static bool gameOver;
	public static bool gameStart;
	public LayerMask floor;
	public static int timer = 100;
	public float speed = 5;
	public float gravity = 5;
	public GUISkin startSkin;
	public GameObject smoke;
	public static bool upsideDown;
	private float distToPlatform;
	private bool play;
	public AudioClip beep;
	private bool finishCountdown;
	public GameObject tutorial;

	private int scoreToCheck = 500;
	private string text = string.Empty;

	// Use this for initialization
	void Start ()
	{
		// The Tutorial1 key is set to 1 right after the coroutine starts, so the tutorial shows
		// only while the key is 0.
		if(!PlayerPrefs.HasKey("Tutorial1")) {			
			PlayerPrefs.SetInt("Tutorial1", 0);
		}

		if(PlayerPrefs.GetInt("Tutorial1") == 0) {	
			StartCoroutine(tutorialStart());	
			PlayerPrefs.SetInt("Tutorial1",1);
		}

		gameOver = false;
		gameStart = false;
		upsideDown = false;
		timer = 100;
		// This is half the collider height, used as the reach of the floor raycasts.
		distToPlatform = gameObject.collider2D.bounds.extents.y;

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_1");
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_2", 1);
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_3", 1);
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_4", 1);
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_5", 1);
		}
	}

	void Update()
	{
		if(gameStart)
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(upsideDown)
					 {
						// A flip is allowed only while touching a surface. The ray from the center
						// reaches the collider edge plus 0.05, e.g. 0.55 for a collider 1 unit
						// tall.
						if(Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.up, distToPlatform + 0.05f, floor))
						{
							upsideDown = false;	
							Instantiate(smoke, new Vector3(transform.position.x, transform.position.y + distToPlatform, 0), Quaternion.identity);
						}
					}

					else if(Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), -Vector2.up, distToPlatform + 0.05f, floor))
					{
						upsideDown = true;
						Instantiate(smoke, new Vector3(transform.position.x, transform.position.y - distToPlatform, 0), Quaternion.identity);
					}
				}
			}

			if(upsideDown)
			{
				transform.rotation = Quaternion.Euler(180,0,0);
				// Negative gravityScale pulls the body upward, and the 180° X rotation flips the
				// sprite to match.
				rigidbody2D.gravityScale = -gravity;
			}

			else
			{
				transform.rotation = Quaternion.Euler(0,0,0);
				rigidbody2D.gravityScale = gravity;
			}

			rigidbody2D.velocity = new Vector2(speed, 0);
		}

		else if(!gameStart && !finishCountdown)
		{
			// The countdown runs in frames from 100: "3" at 100, "2" at 80, "1" at 40 and "start"
			// at 20, each with one beep.
			if(timer == 100)
			{
			text = "3";
			play = true;
			}
			
			if(timer == 80)
			{
			text = "2";
			play = true;
			}
			
			if(timer == 40)
			{
			text = "1";
			play = true;
			}
			
			if(timer == 20)
			{
			play = true;
			text = "start";
			}
			
			if(play)
			{
			audio.PlayOneShot(beep);	
			play = false;
			}
			
			timer--;		
		}

		if(gameOver)
		{
			Debug.Log("GAMEOVER");
		}

		else if(!gameOver && gameStart)
		{
			// Each 500 points adds 10 to speed and 80 to gravity. For example, at 500 speed goes
			// from 5 to 15 and the next check moves to 1000.
			if(ScoreManager.score >= scoreToCheck)
			{
				speed += 10;
				gravity += 80;
				scoreToCheck += 500;
			}
		}
	}

	void OnGUI()
	{
		// Scales a 1280x720 layout to the screen; at 1920x1080 both factors are 1.5.
		float scaleX = Screen.width / 1280f;
		float scaleY = Screen.height / 720f;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (scaleX, scaleY, 1));

		GUI.skin = startSkin;
		
		if(!gameStart && timer > 0)
		{
			GUI.Label (new Rect (40, 160, 1200, 400), text);
		}

		else
		{
			finishCountdown = true;
			gameStart = true;
			text = string.Empty;
		}
	}

	IEnumerator tutorialStart()
	{
		tutorial.SetActive(true);
		yield return new WaitForSeconds(4);
		tutorial.SetActive(false);
	}
}
