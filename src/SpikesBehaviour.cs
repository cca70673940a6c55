/*
 * Runs a lethal trigger that is either a fixed hazard or, with isNinjaStars set, a projectile that
 * chases target. The chaser matches its target's height and is pulled up to at most 20 units
 * behind it. It speeds up each time ScoreManager.score passes another 500 points. Any object
 * tagged Player that enters the trigger ends the game. In single-player this sets
 * GameplayLogic.gameOver; in other scenes it sets MultiplayerGameplayLogic's winner text and
 * gameOver and removes both ninjas.
 */
using UnityEngine;

public class SpikesBehaviour: MonoBehaviour {
	public bool isNinjaStars;
	public GameObject blood;
    public Transform target;
	public float speed = 5f;
	/// <summary>
	/// The next score at which the chaser speeds up; it starts at 500 and rises by 500 per step.
	/// </summary>
	private int scoreToCheck = 500;
	
	void Start () {

		if(isNinjaStars == true)
		{
            // These checks only log an error; they do not disable the object.
            if(GameplayLogic.gameOver == false && target == null){
				Debug.LogError("No Target On Ninja Stars!");
			}
		}
		else if(blood == null)
		{
			Debug.LogError("NO BLOOD!");
		}
	}
	
	void Update () {
		if(isNinjaStars == true)
		{
			if(Application.loadedLevelName == "SinglePlayer")
			{
				if(GameplayLogic.gameOver == false && GameplayLogic.gameStart == true)
				{	
					// At most one step happens per frame. A score of 1000 first raises speed from
					// 5 to 14 and the threshold to 1000, then on the next frame raises them to 23
					// and 1500.
					if(ScoreManager.score >= scoreToCheck)
					{
						speed += 9f;
						scoreToCheck += 500;
					}
					//If the target distance to the player goes outside the camera view, move it to the left side of the camera.
					if(transform.position.x <= target.position.x - 20)
					{
						transform.position = new Vector3(target.position.x - 20, target.position.y + 1, 0);
					}
					else
					{
				    	transform.position = new Vector3(transform.position.x, target.position.y + 1, 0);
					}
					// Velocity is reset to speed along x on every frame.
					rigidbody2D.velocity = new Vector2(speed, 0);
				}
			}
			else if(MultiplayerGameplayLogic.gameOver == false && MultiplayerGameplayLogic.gameStart == true)
			{
				// Multiplayer also ties the speed-up to the static ScoreManager.score.
				if(ScoreManager.score >= scoreToCheck)
				{
					speed += 9f;
					scoreToCheck += 500;
				}
				//If the target distance to the player goes outside the camera view, move it to the left side of the camera.
				if(transform.position.x <= target.position.x - 20)
				{
					transform.position = new Vector3(target.position.x - 20, target.position.y + 1, 0);
				}
				else
				{
					transform.position = new Vector3(transform.position.x, target.position.y + 1, 0);
				}
				rigidbody2D.velocity = new Vector2(speed, 0);
			}
		}
	}
	
	/// <summary>
	/// Applies in both modes, so a ninja star touching a player is lethal too.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {

		if(col.tag == "Player")
		{
            if (Application.loadedLevelName == "SinglePlayer") {
				GameplayLogic.gameOver = true;
				
				Instantiate(blood, col.gameObject.transform.position, Quaternion.identity);
				
				Destroy(col.gameObject);
			}
			else{
                // Hitting the object named "Multiplayer Ninja" gives the win to blue; any other
                // Player-tagged object gives it to red.
                if (col.gameObject == GameObject.Find("Multiplayer Ninja")) {
					MultiplayerGameplayLogic.gameOverText = "Blue Ninja Wins!";
				}
				else{
					MultiplayerGameplayLogic.gameOverText = "Red Ninja Wins!";
				}
				
				MultiplayerGameplayLogic.gameOver = true;
				
				// Blood spawns at the player that was hit, and then both ninjas are removed by
				// name.
				Instantiate(blood, col.gameObject.transform.position, Quaternion.identity);
				
				Destroy(GameObject.Find ("Multiplayer Ninja"));
				Destroy(GameObject.Find ("Multiplayer Ninja Blue"));
			}
		}
	}
}
