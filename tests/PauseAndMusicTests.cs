/*
 * Checks the pause and mute buttons and the music sequence during a single-player run through
 * Camera clicks, app pause commands and frame steps. Results are read from Time.timeScale, the
 * static gravity flag, button activity, animator triggers, the speaker lines and the Mute pref.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseAndMusicTests : GameTest
{
	static string Sprite { get { return Find("MuteImage").GetComponent<Image>().sprite.name; } }

	[Fact]
	public void PauseStopsTimeShowsTheMenuAndResumes()
	{
		StartRun("SinglePlayer");
		Run("frames 1");
		// One frame after the run starts, the pause button's animator has been sent its Start
		// trigger.
		Assert.Equal("Start", Find("PauseButton").GetComponent<Animator>().trigger);
		Run("click Camera Pause", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("RestartButton").activeSelf && Find("MainMenuButton").activeSelf);
		Assert.False(GameplayLogic.upsideDown);
		Assert.Equal(1, Said("[speaker] Camera: pause song"));
		// With timeScale at 0 the ninja stays at the same x through 30 frames.
		float x = Find("Ninja").transform.position.x;
		Run("frames 30");
		Assert.Equal(x, Find("Ninja").transform.position.x);
		Run("click Camera Pause", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("RestartButton").activeSelf);
		// Two play lines in total: one when the run started and one on resume.
		Assert.Equal(2, Said("[speaker] Camera: play song"));
		// The pause command sends the app to the background, which stops time just as the button
		// does.
		Run("pause", "frames 1");
		Assert.Equal(0, Time.timeScale);
		// Back from the background, a tap on the pause button still leaves gravity as it was, and the
		// app going to the background while paused stays paused.
		Run("click Camera Pause", "frames 200", "click Camera Pause");
		Assert.True(GameplayLogic.upsideDown);
		Run("pause", "frames 1");
		Assert.Equal(0, Time.timeScale);
		// A restart sets the time scale back to 1 and runs the countdown again, so the run has not
		// started yet.
		Run("click Camera restart", "frames 2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameplayLogic.gameStart);
		Run("click Camera mainMenu", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void NoPauseBeforeTheRunStartsOrAfterItEnds()
	{
		// Ten frames in, the countdown is still running, so the pause click is ignored.
		Run("load SinglePlayer", "frames 10", "click Camera Pause", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Run("frames 100");
		Place("Ninja", 30, -1);
		// Once the ninja is dead, the pause click is ignored as well, and the button has been
		// given its End trigger.
		Run("frames 2", "click Camera Pause", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("End", Find("PauseButton").GetComponent<Animator>().trigger);
	}

	[Fact]
	public void SongsFollowEachOtherAndTheEndingPlaysOnce()
	{
		StartRun("SinglePlayer");
		Run("frames 1");
		AudioClip first = Camera.main.audio.clip;
		Assert.Equal(1, Said("[speaker] Camera: play " + first.name));
		// The frame count covers the clip's length at 60 frames a second plus two: a 30 second
		// clip gives 1802 frames, after which the next clip is playing.
		Run("frames " + (int)(first.length * 60 + 2));
		Assert.NotEqual(first, Camera.main.audio.clip);
		Assert.True(Camera.main.audio.isPlaying);
		Place("Ninja", 30, -1);
		// Within 120 frames of the death the ending song plays just once.
		Run("frames 120");
		Assert.Equal(1, Said("[speaker] Camera: play ending"));
		Assert.Equal("End", Find("MuteButton").GetComponent<Animator>().trigger);
	}

	[Fact]
	public void MuteTogglesThePrefTheMusicAndTheImage()
	{
		StartRun("SinglePlayer");
		// The mute click toggles the Mute pref, the music and the image, and it is not taken as a
		// touch that flips gravity.
		Run("frames 1", "click Camera Mute", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Assert.False(Camera.main.audio.isPlaying);
		Assert.Equal("soundOff", Sprite);
		Assert.False(GameplayLogic.upsideDown);
		Run("click Camera Mute", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
		Assert.True(Camera.main.audio.isPlaying);
		Assert.Equal("soundOn", Sprite);
	}

	[Fact]
	public void MuteWhilePausedFlipsNothing()
	{
		StartRun("SinglePlayer");
		// After this touch and the pause, gravity reads as normal; muting while paused must leave
		// it that way.
		Run("touch 300 300", "frames 10", "click Camera Pause");
		Assert.False(GameplayLogic.upsideDown);
		Run("click Camera Mute");
		Assert.False(GameplayLogic.upsideDown);
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
	}
}
