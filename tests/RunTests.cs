/*
 * Follows single-player runs from the countdown to game over: touches flip gravity, placed ninjas
 * reach speed thresholds, spikes and kill zones, and the checks read the physics values, the
 * labels, the prefs and the plugin output. StartRun leaves each run just started, and the Logic
 * property reads GameplayLogic from the Ninja each time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
	static GameplayLogic Logic { get { return Find("Ninja").GetComponent<GameplayLogic>(); } }

	[Fact]
	public void RunCountsDownThenFlipsOnTouchAndSpeedsUp()
	{
		// The countdown shows 3 two frames in and 2 by frame 22, and the run starts by frame 101,
		// which is why StartRun steps 101 frames.
		Run("load SinglePlayer", "frames 2");
		Assert.True(Find("Tutorial").activeSelf);
		Assert.Contains("3", Engine.labels);
		Run("frames 20");
		Assert.Contains("2", Engine.labels);
		Run("frames 79");
		Assert.True(GameplayLogic.gameStart);
		// Four beeps have played by the start, and the start also unlocks one achievement.
		Assert.Equal(4, Said("one shot beep"));
		Assert.Equal(1, Said("achievement unlocked: YOUR_ACHIEVEMENT_ID_1"));
		Run("frames 1", "touch 300 300", "frames 1");
		Assert.True(GameplayLogic.upsideDown);
		// The touch turns gravity scale 5 upside down to -5 while the ninja runs at the starting
		// speed of 5, with the smoke left at y -1.5.
		Assert.Equal(-5, Find("Ninja").rigidbody2D.gravityScale);
		Assert.Equal(5, Find("Ninja").rigidbody2D.velocity.x);
		Assert.Equal(-1.5f, Find("Smoke(Clone)").transform.position.y);
		// The tutorial is still up 130 frames after the flip and has gone 20 frames later, by
		// which time the ninja rests at y 1.
		Run("frames 130");
		Assert.True(Find("Tutorial").activeSelf);
		Run("frames 20");
		Assert.Equal(1, Find("Ninja").transform.position.y, 3);
		Assert.False(Find("Tutorial").activeSelf);
		// Past x 500 the speed goes from 5 to 15 and the upside-down gravity scale from -5 to -85.
		Place("Ninja", 500.5f, 1);
		Run("frames 3");
		Assert.Equal(15, Logic.speed);
		Assert.Equal(-85, Find("Ninja").rigidbody2D.gravityScale);
	}

	[Fact]
	public void TouchInMidAirFlipsNothingAndTutorialShowsOnlyOnce()
	{
		StartRun("SinglePlayer");
		// The second touch comes 20 frames later while the ninja is still in the air, so it
		// neither flips back nor makes a second smoke.
		Run("touch 300 300", "frames 20", "touch 300 300", "frames 1");
		Assert.True(GameplayLogic.upsideDown);
		Assert.Single(Engine.objects.FindAll(o => o.name == "Smoke(Clone)"));
		// After a reload the tutorial stays hidden, so it is shown only once.
		Run("load SinglePlayer", "frames 2");
		Assert.False(Find("Tutorial").activeSelf);
	}

	[Fact]
	public void GameOverKeepsTheBestScoreSubmitsItAndShowsThePanel()
	{
		Run("seed 6");
		StartRun("SinglePlayer");
		Run("frames 30");
		// The first label shows the score, which is the floor of the ninja's x, as in 1000.5
		// giving 1000.
		Assert.Equal(Mathf.FloorToInt(Find("Ninja").transform.position.x).ToString(), Engine.labels[0]);
		// y -10 puts the ninja inside the lower kill zone, which ends the run on the next frame.
		Place("Ninja", 1000.5f, -10);
		Run("frames 1");
		Assert.True(GameplayLogic.gameOver);
		Run("frames 62");
		Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, Said("[Play Games] leaderboard Leaderboard: new best 1000"));
		// Three more achievements are unlocked besides the one from the start.
		Assert.Equal(3, SA_Singleton<GooglePlayManager>.instance.unlocked.Count - 1);
		Assert.True(Find("GameOver").activeSelf);
		Assert.Equal("Score: 1000\nHigh Score: 1000", Find("GameOverText").GetComponent<Text>().text);
		Run("frames 60");
		Assert.Equal(1, Said("[AdMob] shows an interstitial"));
		Assert.Equal(1, Said("[dialog] Rate Us!"));
	}

	[Fact]
	public void LowerScoreKeepsTheBest()
	{
		StartRun("SinglePlayer");
		// Setting the pref after the start gives a stored best of 2000 that the score of 30 does
		// not beat.
		PlayerPrefs.SetInt("Score", 2000);
		Place("Ninja", 30, -1);
		Run("frames 63");
		Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
		Assert.Equal("Score: 30\nHigh Score: 2000", Find("GameOverText").GetComponent<Text>().text);
	}

	[Fact]
	public void GameOverButtonsPostShareReloadAndLeave()
	{
		StartRun("SinglePlayer");
		Place("Ninja", 30, -1);
		// The first fb click posts nothing; only the second posts the empty text with a 1280x720
		// picture.
		Run("frames 62", "click Camera buttons fb", "frames 1");
		Assert.Equal(0, Said("[Facebook] posts"));
		Run("click Camera buttons fb", "frames 1");
		Assert.Equal(1, Said("[Facebook] posts \"\" with a 1280x720 picture"));
		Run("click Camera buttons share", "frames 1");
		Assert.Equal(1, Said("[share]"));
		// buttons with no scene name reloads the same scene, so the Ninja exists again.
		Run("click Camera buttons", "frames 1");
		Assert.Equal("SinglePlayer", Application.loadedLevelName);
		Assert.NotNull(Find("Ninja"));
		Run("click Camera buttons MainMenu", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SpikesAndKillZonesEndTheRunWithBlood()
	{
		StartRun("SinglePlayer");
		// (30, -1) is a deadly spot: the ninja is removed on the next frame and the blood appears
		// at its x.
		Place("Ninja", 30, -1);
		Run("frames 1");
		Assert.True(GameplayLogic.gameOver);
		Assert.Null(Find("Ninja"));
		Assert.Equal(30, Find("Blood(Clone)").transform.position.x, 0);
		StartRun("SinglePlayer");
		// y 5.5 lies close to the upper kill zone, whose centre is at y 6.
		Place("Ninja", 5, 5.5f);
		Run("frames 1");
		Assert.True(GameplayLogic.gameOver);
	}

	[Fact]
	public void NinjaStarsKeepToTheTargetAndComeBackWhenLeftBehind()
	{
		StartRun("SinglePlayer");
		Run("frames 10");
		Assert.Equal(0, Find("NinjaStars").transform.position.y, 3);
		Place("Ninja", 100, -1);
		Run("frames 1");
		// With the ninja at x 100, the stars catch up to x 80, 20 units behind.
		Assert.Equal(80, Find("NinjaStars").transform.position.x, 0);
		Place("Ninja", 500.5f, -1);
		Run("frames 2");
		// Past x 500 the stars' speed becomes 14.
		Assert.Equal(14, Find("NinjaStars").GetComponent<SpikesBehaviour>().speed);
	}

	[Fact]
	public void CameraLeadsTheNinjaAndBloodFadesAtGameOver()
	{
		StartRun("SinglePlayer");
		Run("frames 10");
		Assert.InRange(Camera.main.transform.position.x - Find("Ninja").transform.position.x, 1.6f, 1.7f);
		Place("Ninja", 30, -1);
		Run("frames 2");
		// The blood is fully opaque two frames after the death and loses 0.005 a frame after that,
		// so it would take about 200 frames to clear.
		Assert.Equal(1, Engine.textures["blood"]);
		Run("frames 1");
		Assert.Equal(0.995f, Engine.textures["blood"], 4);
	}

	[Fact]
	public void KillZonesAreSizedFromTheScreenAndMoveWithTheCamera()
	{
		StartRun("SinglePlayer");
		BoxCollider2D[] zones = Find("Camera").GetComponents<BoxCollider2D>();
		// The width is 1.69 plus three times a view 5 tall scaled to 1280 by 720, which gives 1.69
		// + 26.667, about 28.357.
		Assert.Equal(1.69f + 3 * 5 * 1280 / 720f, zones[0].size.x, 3);
		Assert.Equal(6, zones[0].center.y, 3);
		Assert.Equal(-10, zones[1].center.y, 3);
		Run("frames 60");
		// After 60 frames the lower zone's centre still matches the camera's x.
		Assert.Equal(Camera.main.transform.position.x, zones[1].bounds.center.x);
	}
}
