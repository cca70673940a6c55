/*
 * Drives the main menu through text commands (frame steps, clicks on the Menu object, scene loads
 * and quit) and checks panel visibility, label texts, the plugin singletons' state and the lines
 * printed to the console. Each test begins on the menu with the singletons reset and the game
 * statics cleared by the shared base constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SongsSwitchesPanelsUrlOpensAndLevelLoads()
	{
		// The first frame lets the menu start before the click; clicking songs a second time hides
		// the links again, so the button toggles the panel.
		Run("frames 1", "click Menu songs", "frames 1");
		Assert.True(Find("SongLinks").activeSelf);
		Assert.False(Find("PlayButtons").activeSelf);
		Run("click Menu songs", "frames 1");
		Assert.False(Find("SongLinks").activeSelf);
		// No frame step is needed here, since the browser line is printed during the click itself.
		Run("click Menu url https://example.com/song");
		Assert.Equal(1, Said("[browser] opens https://example.com/song"));
		Run("click Menu level Multiplayer", "frames 1");
		Assert.Equal("Multiplayer", Application.loadedLevelName);
	}

	[Fact]
	public void FacebookButtonLogsInAndOutAndItsLabelFollows()
	{
		Run("frames 1");
		Assert.Equal("Login", Find("FacebookText").GetComponent<Text>().text);
		Run("click Menu facebook", "frames 1");
		Assert.True(SA_Singleton<SPFacebook>.instance.IsLoggedIn);
		Assert.Equal("Logout", Find("FacebookText").GetComponent<Text>().text);
		Run("click Menu facebook", "frames 1");
		Assert.False(SA_Singleton<SPFacebook>.instance.IsLoggedIn);
		Assert.Equal("Login", Find("FacebookText").GetComponent<Text>().text);
	}

	[Fact]
	public void SessionLoggedInAtInitIsLoggedOutByTheButton()
	{
		// Logging in before the scene loads makes the menu start with a session already open; the
		// two frames let its start code run before the button is pressed.
		SA_Singleton<SPFacebook>.instance.Login();
		Run("load MainMenu", "frames 2", "click Menu facebook");
		Assert.False(SA_Singleton<SPFacebook>.instance.IsLoggedIn);
	}

	[Fact]
	public void PlayGamesSignsInOnMenuStartAndShowsWhenSignedIn()
	{
		Run("frames 1");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Run("click Menu leaderboards", "click Menu achievements");
		Assert.Equal(1, Said("[Play Games] shows leaderboard YOUR_LEADERBOARD_ID"));
		Assert.Equal(1, Said("[Play Games] shows achievements"));
		// After the reset the connection is no longer signed in, so the next leaderboards click
		// signs in again rather than showing anything: the count stays 1 because that substring
		// also matches the earlier line.
		SA_Singleton<GooglePlayConnection>.Reset();
		Run("click Menu leaderboards");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Equal(1, Said("[Play Games] shows leaderboard"));
	}

	[Fact]
	public void AdsAreSetUpWithTheBannerAndTheToastShowsOnce()
	{
		Run("frames 1");
		Assert.Equal("YOUR_ADMOB_BANNER_UNIT_ID", SA_Singleton<AndroidAdMobController>.instance.BannersUunitId);
		Assert.Equal(1, Said("[AdMob] banner shown"));
		// A second menu start neither shows the toast nor sets up the ads again, and the FB pref
		// reads 1 by then.
		Run("load MainMenu", "frames 2");
		Assert.Equal(1, Said("[toast]"));
		Assert.Equal(1, Said("[AdMob] set up"));
		Assert.Equal(1, PlayerPrefs.GetInt("FB"));
	}

	[Fact]
	public void FadeInGoesFromOpaqueToClearInTwoSeconds()
	{
		// At 60 frames a second the fade is half done after one second and fully clear after two.
		Run("frames 60");
		Assert.Equal(0.5f, Engine.textures["fade"], 2);
		Run("frames 60");
		Assert.Equal(0f, Engine.textures["fade"], 3);
	}

	[Fact]
	public void RemindersAreScheduledAtQuitAndCancelledAtStart()
	{
		Run("quit");
		// Each delay in seconds divided by 86400, the seconds in a day, gives one reminder per day
		// for the next five days.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, SA_Singleton<AndroidNotificationManager>.instance.scheduled.ConvertAll(n => n.Item3 / 86400));
		Run("load MainMenu", "frames 2");
		Assert.Empty(SA_Singleton<AndroidNotificationManager>.instance.scheduled);
	}
}
