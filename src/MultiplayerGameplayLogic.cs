/*
 * Runs the two-player mode: a red and a blue ninja run right at a shared speed, and each flips
 * gravity when its half of the screen is tapped. The same frame-counted countdown as single-player
 * ends when OnGUI sees timer at 0 and sets gameStart. gameOver and gameOverText are static and set
 * outside this class. After game over, Update may show an interstitial, and OnGUI waits one second
 * through waitForEnd before showing the game-over UI. buttons() routes the UI buttons, and two
 * coroutines capture the screen for sharing or posting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MultiplayerGameplayLogic : MonoBehaviour {

	public static bool gameOver;
	public static bool gameStart;
	public GameObject blueNinja;
	public GameObject redNinja;
	public static string gameOverText;
	public LayerMask floor;
	public static int timer = 100;
	public float speed = 5;
	public float gravity = 5;
	public GUISkin startSkin;
	public GUISkin scoreSkin;
	public GameObject smoke;
	public static bool blueUpsideDown;
	public static bool redUpsideDown;
	private float redDistToPlatform;
	private float blueDistToPlatform;
	private bool play;
	public AudioClip beep;
	private bool finishCountdown;
	private bool rateUs;
	public Texture2D red;
	public Texture2D blue;
	private bool showAd;
	private bool showScore;
	public GameObject gameOverUI;
	public GameObject gameOverUIText;
	public GameObject tutorial;

	private float scoreToCheck = 500;
	private string text = string.Empty;

	// Use this for initialization
	void Start ()
	{
		if(!PlayerPrefs.HasKey("Tutorial2")) {			
			PlayerPrefs.SetInt("Tutorial2", 0);
		}

		if(PlayerPrefs.GetInt("Tutorial2") == 0) {	
			StartCoroutine(tutorialStart());	
			PlayerPrefs.SetInt("Tutorial2",1);
		}

		// Statics survive scene loads, so each load resets them; blue begins flipped and red
		// upright.
		gameOver = false;
		gameStart = false;
		redUpsideDown = false;
		blueUpsideDown = true;
		timer = 100;
		redDistToPlatform = redNinja.collider2D.bounds.extents.y;
		blueDistToPlatform = blueNinja.collider2D.bounds.extents.y;

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_6");
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_7", 1);
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_8", 1);
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_9", 1);
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById ("YOUR_ACHIEVEMENT_ID_10", 1);
		}

		// An initialized AdMob controller is reused, with its interstitial unit changed only when
		// it differs; otherwise the controller is initialized with that unit.
		if(SA_Singleton<AndroidAdMobController>.instance.IsInited) {
			if(!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals("YOUR_ADMOB_INTERSTITIAL_UNIT_ID")) {
				SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
			}
		} else {
			SA_Singleton<AndroidAdMobController>.instance.Init("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
	}

	void Update()
	{
		if(gameStart && !gameOver)
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					// Taps on the right half flip red and taps on the left half flip blue,
					// matching the overlays drawn in OnGUI. Only the first touch is read, and only
					// in the frame it begins.
					if(Input.GetTouch(0).position.x > Screen.width / 2)
					{
						ChangeRed();
					}
					
					else
					{
						ChangeBlue();
					}
				}
			}

			if(redUpsideDown)
			{
				redNinja.transform.rotation = Quaternion.Euler(180,0,0);
				redNinja.rigidbody2D.gravityScale = -gravity;
			}

			else
			{
				redNinja.transform.rotation = Quaternion.Euler(0,0,0);
				redNinja.rigidbody2D.gravityScale = gravity;
			}

			if(blueUpsideDown)
			{
				blueNinja.transform.rotation = Quaternion.Euler(180,0,0);
				blueNinja.rigidbody2D.gravityScale = -gravity;
			}
			
			else
			{
				blueNinja.transform.rotation = Quaternion.Euler(0,0,0);
				blueNinja.rigidbody2D.gravityScale = gravity;
			}

			// Both ninjas get the same x speed every frame, and the y component is set to 0 each
			// time.
			redNinja.rigidbody2D.velocity = new Vector2(speed, 0);

			blueNinja.rigidbody2D.velocity = new Vector2(speed, 0);
		}

		else if(!gameStart && !finishCountdown)
		{
			// This countdown matches single-player: "3" at 100, "2" at 80, "1" at 40 and "start"
			// at 20.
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
			// Random.Range(0,100) returns 0–99, so values 75–99 give a 25% chance of an
			// interstitial. showAd limits the roll to once per game over.
			if(!showAd)
			{
				int rand = Random.Range(0,100);
				
				if(rand >= 75)
				{
					SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
				}

				showAd = true;
			}

			Debug.Log(gameOverText);
		}

		else if(!gameOver && gameStart)
		{
			// Progress is measured by camera x, which CameraLogic keeps 1.69 ahead of the leading
			// ninja. At x 500, speed goes from 5 to 15, gravity from 5 to 85, and the next check
			// moves to 1000.
			if(Camera.main.transform.position.x >= scoreToCheck)
			{
				speed += 10;
				gravity += 80;
				scoreToCheck += 500;
			}
		}
	}

	void OnGUI()
	{
		// The red and blue tap-zone halves are hidden after game over or whenever Time.timeScale
		// is not exactly 1.
		if(!gameOver && Time.timeScale == 1)
		{
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.depth = -1000;
		GUI.DrawTexture(new Rect(0,0,Screen.width / 2,Screen.height), blue);
		GUI.DrawTexture(new Rect(Screen.width / 2 ,0,Screen.width / 2,Screen.height), red);
		}

		GUI.skin = startSkin;
		
		float scaleX = Screen.width / 1280f;
		float scaleY = Screen.height / 720f;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (scaleX, scaleY, 1));
		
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
		
		// showScore turns true one second after game over through waitForEnd, which the else
		// branch starts.
		if(gameOver && showScore)
		{
			GUI.skin = scoreSkin;

			// This is the same 25% roll as the interstitial, limited to once by rateUs.
			if(!rateUs)
			{
				int rand = Random.Range(0,100);
				
				if(rand >= 75)
				{
					AndroidRateUsPopUp.Create("Rate Us!","Like The Game? Be An Awesome Ninja And Rate Us!",
					  "https://play.google.com/store/apps/details?id=com.example.game");
				}
				rateUs = true;
			}

			gameOverUI.SetActive(true);
			gameOverUIText.GetComponent<Text>().text = gameOverText;
		}

		else if(gameOver && !showScore)
		{
			StartCoroutine(waitForEnd());
		}
	}

	public void buttons(string buttonName)
	{
		// A null or empty name reloads the current scene. "fb" and "share" both unlock the same
		// achievement when connected. Any other name is loaded as a scene.
		if(buttonName == null || buttonName == string.Empty)
		{
			Application.LoadLevel(Application.loadedLevel);
		}

		else if(buttonName == "fb")
		{
			// When not logged in, this only starts login; posting needs a later press.
			if(SA_Singleton<SPFacebook>.instance.IsLoggedIn)
			{
				StartCoroutine(PostScreenshot());
			}

			else
			{
				SA_Singleton<SPFacebook>.instance.Login ();
			}

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_11");
		}
	}

		else if(buttonName == "share")
		{
			StartCoroutine(share());

			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			{
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_11");
			}
		}

		else
		{
			Application.LoadLevel(buttonName);
		}
	}

	private void ChangeRed()
	{
		// A flip needs contact with a surface: the ray reaches half the collider height plus 0.05,
		// upward when flipped and downward when upright. Smoke spawns at the edge being left.
		if(redUpsideDown)
		{
			if(Physics2D.Raycast(new Vector2(redNinja.transform.position.x, redNinja.transform.position.y), Vector2.up, redDistToPlatform + 0.05f, floor))
			{
				redUpsideDown = false;	
				Instantiate(smoke, new Vector3(redNinja.transform.position.x, redNinja.transform.position.y + redDistToPlatform, 0), Quaternion.identity);
			}
		}
		
		else if(Physics2D.Raycast(new Vector2(redNinja.transform.position.x, redNinja.transform.position.y), -Vector2.up, redDistToPlatform + 0.05f, floor))
		{
			redUpsideDown = true;
			Instantiate(smoke, new Vector3(redNinja.transform.position.x, redNinja.transform.position.y - redDistToPlatform, 0), Quaternion.identity);
		}
	}

	private void ChangeBlue()
	{
		// This mirrors ChangeRed for the blue ninja, using blueDistToPlatform.
		if(blueUpsideDown)
		{
			if(Physics2D.Raycast(new Vector2(blueNinja.transform.position.x, blueNinja.transform.position.y), Vector2.up, blueDistToPlatform + 0.05f, floor))
			{
				blueUpsideDown = false;	
				Instantiate(smoke, new Vector3(blueNinja.transform.position.x, blueNinja.transform.position.y + blueDistToPlatform, 0), Quaternion.identity);
			}
		}
		
		else if(Physics2D.Raycast(new Vector2(blueNinja.transform.position.x, blueNinja.transform.position.y), -Vector2.up, blueDistToPlatform + 0.05f, floor))
		{
			blueUpsideDown = true;
			Instantiate(smoke, new Vector3(blueNinja.transform.position.x, blueNinja.transform.position.y - blueDistToPlatform, 0), Quaternion.identity);
		}
	}

	IEnumerator waitForEnd()
	{
		if(gameOver && !showScore)
		{
		yield return new WaitForSeconds(1f);
		showScore = true;	
		}
	}

	IEnumerator tutorialStart()
	{
		tutorial.SetActive(true);
		yield return new WaitForSeconds(4);
		tutorial.SetActive(false);
	}

	IEnumerator share()
	{
		// Waiting for end of frame lets ReadPixels copy the fully rendered screen. The RGB24
		// texture has no mipmaps, is uploaded with Apply, is passed to the share intent, and is
		// then destroyed.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		AndroidSocialGate.StartShareIntent( string.Empty ,"", tex, string.Empty);
		Destroy(tex);
	}
	
	IEnumerator PostScreenshot() { 
		
		// Uses the same capture as share(), but posts through SPFacebook with an empty string as
		// the first argument.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		SA_Singleton<SPFacebook>.instance.PostImage("", tex);
		Destroy(tex);
	}
}
