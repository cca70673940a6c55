/*
 * Plays the two-player scene by touches at screen positions, placed ninjas and clicks on the Logic
 * and Camera objects, then checks the flip flags, the shared speed, the winner text and the pause
 * and mute side effects. The Logic property looks the object up afresh on every read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests : GameTest
{
	static MultiplayerGameplayLogic Logic { get { return Find("Logic").GetComponent<MultiplayerGameplayLogic>(); } }

	[Fact]
	public void HalvesFlipTheirNinjaAndTheWinnerIsNamed()
	{
		// Seeding Random makes the run repeat the same way on every test run.
		Run("seed 6", "load Multiplayer", "frames 2");
		Assert.True(Find("Tutorial").activeSelf);
		Assert.Contains("3", Engine.labels);
		// The 100 frames finish the countdown, so the touches that follow reach the ninjas.
		Run("frames 100", "touch 900 300", "frames 1");
		Assert.True(MultiplayerGameplayLogic.redUpsideDown);
		Run("touch 640 300", "frames 1");
		Assert.False(MultiplayerGameplayLogic.blueUpsideDown);
		Assert.Equal(1, Engine.textures["red"]);
		Assert.Equal(1, Engine.textures["blue"]);
		Place("Multiplayer Ninja Blue", 10, 0);
		Run("frames 1");
		// This is the same 1.6 to 1.7 lead that the camera keeps in single player, taken here from
		// blue at x 10.
		Assert.InRange(Camera.main.transform.position.x, 11.6f, 11.7f);
		Place("Multiplayer Ninja", 600, 0);
		Run("frames 3");
		// With red at x 600, the speed rises to 15 and blue's velocity takes that same value.
		Assert.Equal(15, Logic.speed);
		Assert.Equal(15, Find("Multiplayer Ninja Blue").rigidbody2D.velocity.x);
		Place("Multiplayer Ninja Blue", 30, -1);
		Run("frames 1");
		Assert.Null(Find("Multiplayer Ninja"));
		// As in single player, the winner text comes 62 frames after the end and the ad and rating
		// dialog 60 frames after that.
		Run("frames 62");
		Assert.Equal("Red Ninja Wins!", Find("GameOverText").GetComponent<Text>().text);
		Run("frames 60");
		Assert.Equal(1, Said("[AdMob] shows an interstitial"));
		Assert.Equal(1, Said("[dialog] Rate Us!"));
	}

	[Fact]
	public void KillZoneNamesTheOtherAndButtonsWork()
	{
		StartRun("Multiplayer");
		Place("Multiplayer Ninja", 5, -10);
		Run("frames 64");
		Assert.Equal("Blue Ninja Wins!", Find("GameOverText").GetComponent<Text>().text);
		// As in single player, the first fb click posts nothing and the second posts once.
		Run("click Logic buttons fb", "click Logic buttons fb", "frames 1");
		Assert.Equal(1, Said("[Facebook] posts"));
		Run("click Logic buttons share", "frames 1");
		Assert.Equal(1, Said("[share]"));
		// buttons with no scene name restarts, so after two frames the run is no longer over.
		Run("click Logic buttons", "frames 2");
		Assert.False(MultiplayerGameplayLogic.gameOver);
		Run("click Logic buttons MainMenu", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseAndMuteUndoTheRedFlipOfTheirOwnTouch()
	{
		StartRun("Multiplayer");
		Run("click Camera Pause", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.False(MultiplayerGameplayLogic.redUpsideDown);
		Assert.Equal(1, Said("[speaker] Camera: pause"));
		Run("click Camera Pause", "click Camera Mute");
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Assert.Equal(1, Said("[speaker] Camera: stop"));
	}
}
