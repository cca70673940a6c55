/*
 * Plays background music in either game scene and drives the mute button. While the game runs and
 * Mute is 0, Update starts a random song through the change coroutine. change waits out the clip
 * and then sets changeSong, so Update picks the next song, rejecting any pick that matches
 * previousSong or previousSong2. On game over, the ending clip replaces the music once. Mute()
 * toggles the stored "Mute" preference, which PauseMenu also reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The audio shorthand used throughout needs an AudioSource on this object.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SongManager : MonoBehaviour {

	public AudioClip[] songs;
	public AudioClip ending;
	/// <summary>
	/// Index of the next song to play. It is rolled in Start and again inside change right after
	/// each song starts.
	/// </summary>
	private int randomSong;
	/// <summary>
	/// -1 means no song has been played yet.
	/// </summary>
	private int previousSong = -1;
	private int previousSong2 = -1;
	/// <summary>
	/// Raised when no clip is loaded or when change's wait ends; Update starts the next song when
	/// it is set.
	/// </summary>
	private bool changeSong;
	/// <summary>
	/// Makes the ending clip play only once per scene load.
	/// </summary>
	private bool playEnding = true;
	
	public GameObject muteButton;

	public GameObject muteImage;
	public Sprite muteOffImage;
	public Sprite muteOnImage;

	void Start () {
		// With an empty songs array this yields 0, and the later songs[randomSong] lookup throws.
		randomSong = Random.Range(0, songs.Length);

		// A Mute value of 0 means sound on; the key is shared with PauseMenu.
		if(!PlayerPrefs.HasKey("Mute"))
		{
			PlayerPrefs.SetInt("Mute", 0);
		}
	}
	
	// Update is called once per frame
	void Update () {

		//MUTE BUTTON SLIDE IN
		if(Application.loadedLevelName == "SinglePlayer")
		{
			if(GameplayLogic.gameStart == true && GameplayLogic.gameOver == false){
				// As in PauseMenu, the triggers are set on every frame, and the scene name picks
				// which game state is read.
				muteButton.GetComponent<Animator>().SetTrigger("Start");
			}
			else if(GameplayLogic.gameOver == true)
			{
				muteButton.GetComponent<Animator>().SetTrigger("End");
			}
		}
		else
		{
			if(MultiplayerGameplayLogic.gameStart == true && MultiplayerGameplayLogic.gameOver == false){
				muteButton.GetComponent<Animator>().SetTrigger("Start");
			}
			else if(MultiplayerGameplayLogic.gameOver == true)
			{
				muteButton.GetComponent<Animator>().SetTrigger("End");
			}
		}

		// The icon follows the stored preference on every frame, so it stays correct when Mute
		// changes elsewhere.
		if(PlayerPrefs.GetInt("Mute") == 0){
			muteImage.GetComponent<Image>().sprite = muteOffImage;
		}
		else{
			muteImage.GetComponent<Image>().sprite = muteOnImage;
		}
				
		if(Application.loadedLevelName == "SinglePlayer")
		{

			if(GameplayLogic.gameOver == false && GameplayLogic.gameStart == true)
			{
				//SONG MANAGER
				if(PlayerPrefs.GetInt("Mute") == 0)
				{
					// The clip is null only before the first song; after that, new songs wait for
					// change to raise changeSong.
					if(audio.clip == null)
					{
						changeSong = true;
					}
					
					if(changeSong == true)
					{
						// The first song starts at once; later picks must pass the repeat check
						// below.
						if(previousSong == -1)
						{
							StartCoroutine(change(randomSong));
						}
						else
						{
							// Re-rolls one frame at a time until the pick matches neither previous
							// song, as far as the number of songs allows; nothing new starts meanwhile.
							if(randomSong == previousSong && songs.Length > 1 || randomSong == previousSong2 && songs.Length > 2)
							{
								// Example with three songs, previousSong 1 and previousSong2 0:
								// picks of 1 or 0 are rolled again, and only 2 starts. && binds
								// tighter than ||, so with two songs only a repeat of previousSong
								// is rejected, and with one song nothing is.
								randomSong = Random.Range(0, songs.Length);	
							}
							else
							{
								StartCoroutine(change(randomSong));	
							}
						}
					}
				}
			}
			else if(playEnding == true && GameplayLogic.gameOver == true)
			{
				// Runs once because of playEnding. It swaps in the ending clip and plays it
				// without checking Mute.
				audio.Stop();
				
				audio.clip = ending;
				
				audio.Play();
				
				playEnding = false;
			}
		}
		else
		{
			if(MultiplayerGameplayLogic.gameOver == false && MultiplayerGameplayLogic.gameStart == true)
			{
				//SONG MANAGER
				if(PlayerPrefs.GetInt("Mute") == 0)
				{
					if(audio.clip == null)
					{
						changeSong = true;
					}
					
					if(changeSong == true)
					{
						if(previousSong == -1)
						{
							StartCoroutine(change(randomSong));
						}
						else
						{
							// Same repeat rule as the single-player branch.
							if(randomSong == previousSong && songs.Length > 1 || randomSong == previousSong2 && songs.Length > 2)
							{
								randomSong = Random.Range(0, songs.Length);	
							}
							else
							{
								StartCoroutine(change(randomSong));	
							}
						}
					}
				}
			}
			else if(playEnding == true && MultiplayerGameplayLogic.gameOver == true)
			{
				audio.Stop();
				
				audio.clip = ending;
				
				audio.Play();
				
				playEnding = false;
			}	
		}
	}
	
	/// <summary>
	/// Toggles the stored Mute value, but only while the game has started and is not over; at other
	/// times the call does nothing.
	/// </summary>
	public void Mute()
	{
		if(Application.loadedLevelName == "SinglePlayer")
		{
			if(GameplayLogic.gameStart == true && GameplayLogic.gameOver == false)
			{
				if(PlayerPrefs.GetInt("Mute") == 0)
				{
					if(GameplayLogic.gameOver == false)
					{
						// Stop rewinds the clip, so unmuting later plays it from the start.
						audio.Stop ();
					}
					
					// While unpaused (timeScale 1), each mute toggle also inverts upsideDown, the
					// same flag that Pause() inverts.
					if(GameplayLogic.upsideDown == true && Time.timeScale == 1)
					{
						GameplayLogic.upsideDown = false;
					}
					else if(GameplayLogic.upsideDown == false && Time.timeScale == 1)
					{
						GameplayLogic.upsideDown = true;
					}

					PlayerPrefs.SetInt("Mute", 1);	
				}
				else
				{
					// During a pause (timeScale 0), the preference flips to sound on, but the
					// music stays stopped.
					if(GameplayLogic.gameOver == false && Time.timeScale == 1)
					{
						audio.Play();
					}
					
					if(GameplayLogic.upsideDown == true && Time.timeScale == 1)
					{
						GameplayLogic.upsideDown = false;
					}
					else if(GameplayLogic.upsideDown == false && Time.timeScale == 1)
					{
						GameplayLogic.upsideDown = true;
					}

					PlayerPrefs.SetInt("Mute", 0);
				}
			}
		}
		else
		{
			if(MultiplayerGameplayLogic.gameStart == true && MultiplayerGameplayLogic.gameOver == false)
			{
				if(PlayerPrefs.GetInt("Mute") == 0)
				{
					if(MultiplayerGameplayLogic.gameOver == false)
					{
						audio.Stop ();
					}
					
					// Multiplayer applies the same rules to redUpsideDown.
					if(MultiplayerGameplayLogic.redUpsideDown == true && Time.timeScale == 1)
					{
						MultiplayerGameplayLogic.redUpsideDown = false;
					}
					else if(MultiplayerGameplayLogic.redUpsideDown == false && Time.timeScale == 1)
					{
						MultiplayerGameplayLogic.redUpsideDown = true;
					}
					
					PlayerPrefs.SetInt("Mute", 1);	
				}
				else
				{
					if(MultiplayerGameplayLogic.gameOver == false && Time.timeScale == 1)
					{
						audio.Play();
					}
					
					if(MultiplayerGameplayLogic.redUpsideDown == true && Time.timeScale == 1)
					{
						MultiplayerGameplayLogic.redUpsideDown = false;
					}
					else if(MultiplayerGameplayLogic.redUpsideDown == false && Time.timeScale == 1)
					{
						MultiplayerGameplayLogic.redUpsideDown = true;
					}

					PlayerPrefs.SetInt("Mute", 0);
				}
			}
		}
	}

	/// <summary>
	/// Plays songs[randomSong] and records it as previousSong. It then rolls the next pick at once,
	/// so Update has a candidate to check, and waits out the clip.
	/// </summary>
	IEnumerator change(int songNum){
		//CHANGE SONG		
		changeSong = false;
		
		// Choose random song
		audio.clip = songs[randomSong];

		previousSong = randomSong;
		// previousSong2 is filled only while it is still -1, so it keeps the first song played for
		// the rest of the scene.
		if(previousSong2 == -1)
		{
			previousSong2 = randomSong;
		}
		
		// Start playing random clip
		audio.Play();
		
		//SET NEW RANDOM SONG
		randomSong = Random.Range(0, songs.Length);
		
		// Wait till length of clip is finished playing, approximate end of clip
		yield return new WaitForSeconds(audio.clip.length);
		
		// The wait runs in scaled time, so a pause with timeScale 0 stretches it. If the player is
		// muted, changeSong is raised anyway, but Update acts on it only once Mute is back to 0.
		changeSong = true;
	}
}
