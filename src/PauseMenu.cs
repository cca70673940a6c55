/*
 * Drives pausing for both the single-player and the multiplayer scenes. Pause() toggles the public
 * pause flag from the UI, and OnApplicationPause sets it when the app goes to the background.
 * Update turns the flag into Time.timeScale and the visibility of the restart and main-menu
 * buttons every frame. The loaded scene's name decides whether the GameplayLogic or the
 * MultiplayerGameplayLogic statics are read. Update also animates the pause button in and out from
 * the shared gameStart and gameOver flags.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	/// <summary>
	/// Set by Pause() and OnApplicationPause, and cleared by Start, restart() and mainMenu().
	/// Update applies it on every frame, so a change takes effect on the next frame.
	/// </summary>
	public bool pause;
	public GameObject pauseButton;
	public GameObject restartButton;
	public GameObject mainMenuButton;
	
	void Start () {
		pause = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Time.timeScale is global. A value of 0 stops scaled time for every object, including
		// WaitForSeconds waits such as SongManager's song timer, until a frame with pause false
		// sets it back to 1.
		if(pause)
		{
			restartButton.SetActive(true);
			mainMenuButton.SetActive(true);

			Time.timeScale = 0;
		}
		else
		{
			restartButton.SetActive(false);
			mainMenuButton.SetActive(false);
			
			Time.timeScale = 1;
		}
		
		// Any scene not named exactly "SinglePlayer" is treated as multiplayer here.
		if(Application.loadedLevelName == "SinglePlayer")
		{
			//SHOW PAUSE BUTTON
			if(GameplayLogic.gameStart == true && GameplayLogic.gameOver == false)
			{
				// The Start trigger is set again on every frame while the game runs, and the End
				// trigger on every frame after game over.
				pauseButton.GetComponent<Animator>().SetTrigger("Start");
			}
			else if(GameplayLogic.gameOver == true)
			{
				pauseButton.GetComponent<Animator>().SetTrigger("End");
			}
		}
		else
		{
			//SHOW PAUSE BUTTON
			if(MultiplayerGameplayLogic.gameStart == true && MultiplayerGameplayLogic.gameOver == false)
			{
				pauseButton.GetComponent<Animator>().SetTrigger("Start");
			}
			else if(MultiplayerGameplayLogic.gameOver == true)
			{
				pauseButton.GetComponent<Animator>().SetTrigger("End");
			}
		}
	}

    private bool appPause;
	
	/// <summary>
	/// Toggles the pause. Pausing happens only while the game has started and is not over;
	/// otherwise the call changes nothing. Resuming works in any state.
	/// </summary>
	public void Pause()
	{
        if (Application.loadedLevelName == "SinglePlayer")
        {
            if (!pause)
            {
                if (GameplayLogic.gameStart == true && GameplayLogic.gameOver == false)
                {
                    // Single-player music comes from this object's AudioSource; the multiplayer
                    // branch uses the main camera's AudioSource instead.
                    audio.Pause();

                    pause = true;

                    // upsideDown is inverted only when appPause is false. appPause is true only
                    // while OnApplicationPause calls this.
                    if (!appPause) {
                        if (GameplayLogic.upsideDown == true)
                        {
                            GameplayLogic.upsideDown = false;
                        }
                        else
                        {
                            GameplayLogic.upsideDown = true;
                        }
                    }
                }
            }
            else if (pause)
            {
                // A Mute value of 0 means sound on. SongManager.Mute writes 1 when muting, so
                // resuming while muted leaves the music paused.
                if (PlayerPrefs.GetInt("Mute") == 0)
                {
                    audio.Play();
                }

                // Resuming also forces gameStart to true.
                GameplayLogic.gameStart = true;

                pause = false;
            }
        }
        else
        {
            if (!pause)
            {
                if (MultiplayerGameplayLogic.gameStart == true && MultiplayerGameplayLogic.gameOver == false)
                {
                    Camera.main.audio.Pause();

                    pause = true;

                    if (!appPause) {
                        if (MultiplayerGameplayLogic.redUpsideDown == true)
                        {
                            MultiplayerGameplayLogic.redUpsideDown = false;
                        }
                        else
                        {
                            MultiplayerGameplayLogic.redUpsideDown = true;
                        }
                    }
                }
            }
            else if (pause)
            {
                if (PlayerPrefs.GetInt("Mute") == 0)
                {
                    Camera.main.audio.Play();
                }

                MultiplayerGameplayLogic.gameStart = true;

                pause = false;
            }
        }
	}
	
	/// <summary>
	/// Reloads the current scene by its build index.
	/// </summary>
	public void restart()
	{
		pause = false;

		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	public void mainMenu()
	{
		pause = false;
		
		Application.LoadLevel("MainMenu");	
	}

    /// <summary>
    /// Pauses when the app goes to the background, marking the pause as coming from the app so
    /// Pause() skips the upside-down inversion. Coming back leaves the game paused.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        // Logs both when the app goes to the background and when it returns, because the log runs
        // before the check.
        Debug.Log("Pause");
        // Acts only when the app goes to the background and the game is not already paused.
        // appPause is reset right after the call, so only this call skips the inversion.
        if (pauseStatus && !pause) {
            appPause = true;
            Pause();
            appPause = false;
        }
    }
}
