/*
 * Tracks the single-player score, stores the high score in PlayerPrefs and runs the game-over
 * screen. While GameplayLogic says the game is running, Update derives the score from the player's
 * x position. Once gameOver is set, Update rolls for an interstitial ad, saves the high score,
 * reports to Google Play and, after a one-second delay from waitForEnd, shows the game-over UI.
 * OnGUI draws the live score scaled from a 1280x720 layout. buttons() routes UI button names to
 * scene loads, a Facebook screenshot post or a share intent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class ScoreManager : MonoBehaviour {

	/// <summary>
	/// Static so that SpikesBehaviour can read it. Start resets it to 0, and it stops changing once
	/// gameOver is set.
	/// </summary>
	public static int score;

	public GUISkin scoreSkin;

	private GameObject player;

    /// <summary>
    /// These three flags start false on each scene load and are only ever set to true, so each
    /// game-over step happens once per load.
    /// </summary>
    private bool rateUs;
    private bool showAd;
    private bool showScore;

	public GameObject gameOverUI;
	public GameObject gameOverText;

	// Use this for initialization
	void Start () {

		// The "Score" key holds the best score across sessions, separate from the per-run static
		// score.
		if(!PlayerPrefs.HasKey("Score"))
		{
			PlayerPrefs.SetInt("Score", 0);
		}
		
		score = 0;

		player = GameObject.FindGameObjectWithTag("Player");

        // Either path leaves the ad controller using the same interstitial unit ID string. An
        // already initialised controller only gets the ID set again when its current one differs.
        if (SA_Singleton<AndroidAdMobController>.instance.IsInited) {
            if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals("YOUR_INTERSTITIAL_AD_UNIT_ID")) {
                SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID("YOUR_INTERSTITIAL_AD_UNIT_ID");
            }
        } else {
            SA_Singleton<AndroidAdMobController>.instance.Init("YOUR_INTERSTITIAL_AD_UNIT_ID");
        }




	}
	
	// Update is called once per frame
	void Update () {

		if(GameplayLogic.gameOver == false && GameplayLogic.gameStart == true)
		{
			// The score is the player's x position rounded down: x 123.7 gives 123, and x -0.5
			// gives -1.
			score = Mathf.FloorToInt(player.transform.position.x);
		}

		if(GameplayLogic.gameOver == true)
		{
            if (!showAd)
            {
                // Random.Range with ints excludes the upper bound, giving 0 to 99. Values 75 to 99
                // show an interstitial, a 25 in 100 chance once per game over.
                int num = Random.Range(0, 100);
                if (num >= 75)
                {
                    SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
                }
                
                showAd = true;
            }

			// Runs on every game-over frame; only a higher score overwrites the stored best.
			if(score > PlayerPrefs.GetInt("Score"))
			{
				PlayerPrefs.SetInt("Score", score);
			}

			// These calls repeat on every frame after game over while connected, and they submit
			// the stored best score rather than this run's score.
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			{
				GooglePlayManager.instance.SubmitScore("Leaderboard", PlayerPrefs.GetInt("Score"));

				// The thresholds are nested: a score of 600 unlocks the first two achievements but
				// not the third.
				if(score >= 100)
				{
					GooglePlayManager.instance.UnlockAchievementById ("CgkI5be4hPAaEAIQAw");
					
					if(score >= 500)
					{
						GooglePlayManager.instance.UnlockAchievementById ("CgkI5be4hPAaEAIQBw");
						
						if(score >= 1000)
						{
                            GooglePlayManager.instance.UnlockAchievementById ("CgkI5be4hPAaEAIQDA");
						}
					}	
				}
			}
		}
		
		// showScore turns true one second after game over, through waitForEnd; until then the else
		// branch runs.
		if(GameplayLogic.gameOver == true && showScore == true)
		{
            if (!rateUs) {
                // The same 25 in 100 roll as the ad, made once per game over, decides whether the
                // rate-us popup appears.
                int num = Random.Range(0, 100);
                if (num >= 75)
                {
                    AndroidRateUsPopUp.Create("Rate Us!", "Like The Game? Be An Awesome Ninja And Rate Us!", "https://play.google.com/store/apps/details?id=com.ALVONO.EP");
                }

                rateUs = true;

            }

			gameOverUI.SetActive(true);
			
			// Example: a score of 42 with a stored best of 120 shows "Score: 42" and "High Score:
			// 120" on two lines.
			gameOverText.GetComponent<Text>().text = "Score: " + score + "\n" + "High Score: " 
				+ PlayerPrefs.GetInt("Score");

		}
		else if(GameplayLogic.gameOver == true && showScore == false)
		{
			// A new coroutine starts on each frame until the first one sets showScore; the later
			// ones only set the same flag again.
			StartCoroutine(waitForEnd());
		}
	}

	void OnGUI() {

		// Scales GUI coordinates from a 1280x720 layout. On a 1920x1080 screen, rx and ry are both
		// 1.5, so the score label's rect 440,5,400,120 lands at 660,7.5 with a size of 600x180.
		float rx = Screen.width / 1280.0f; 
		float ry = Screen.height / 720.0f;
		GUI.matrix = Matrix4x4.TRS(new  Vector3(0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));

		GUI.skin = scoreSkin;

		// The live score is hidden once the game is over, when the game-over UI takes its place.
		if(GameplayLogic.gameOver == false)
		{
			GUI.Label(new Rect (440, 5, 400, 120), score.ToString ());
		}


	}

	/// <summary>
	/// Routes a UI button name. Null or empty reloads this scene, "fb" and "share" post a
	/// screenshot, and any other value is loaded as a scene name.
	/// </summary>
	public void buttons(string buttonName)
	{
        if (buttonName == null || buttonName == string.Empty)
        {
			Application.LoadLevel(Application.loadedLevel);
		}
		else if(buttonName == "fb")
		{
            // When the player is not logged in, this press only starts the login; the screenshot
            // is posted on a later press.
            if (SA_Singleton<SPFacebook>.instance.IsLoggedIn) {
                StartCoroutine(PostScreenshot());
            } else {
                SA_Singleton<SPFacebook>.instance.Login();
            }

			// Both sharing buttons unlock the same achievement when connected, whether or not the
			// post goes through.
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                GooglePlayManager.instance.UnlockAchievementById ("CgkI5be4hPAaEAIQDQ");
			}
		}
		else if(buttonName == "share")
		{
			StartCoroutine (share());


			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                GooglePlayManager.instance.UnlockAchievementById ("CgkI5be4hPAaEAIQDQ");
			}
		}
		else
		{
			Application.LoadLevel(buttonName);
		}
	}

	/// <summary>
	/// Waits one second of scaled time after game over, then lets Update show the game-over UI.
	/// </summary>
	IEnumerator waitForEnd() {

		if(GameplayLogic.gameOver == true && showScore == false)
		{
			yield return new WaitForSeconds(1);
			
			showScore = true;
		}
	}

	IEnumerator share(){
		// Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
		// completed frame.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		// RGB24 drops alpha, and false skips mipmaps. Apply uploads the read pixels before the
		// texture is handed on.
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

        AndroidSocialGate.StartShareIntent("", "", tex, "");

		// Destroying the texture here keeps each press from leaving a full-screen texture behind.
		DestroyObject (tex);

	}

    IEnumerator PostScreenshot()
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // The same capture as share(), posted to Facebook with an empty message.
        SA_Singleton<SPFacebook>.instance.PostImage(string.Empty, tex);

        DestroyObject(tex);
    }

}
