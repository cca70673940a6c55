/*
 * Drives the main menu: it sets up SPFacebook, the AdMob banner and the Play Games connection,
 * then swaps between the menu and song-link UI groups every frame. The public methods are button
 * handlers. songs() flips the flag that Update reads. facebook() logs in or out based on
 * IsAuthenticated, which only the SPFacebook callbacks set to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	private bool songLinks;
	public GameObject[] menuUI;
	public GameObject[] songLinksUI;
	public Text facebookText;
	private bool IsAuthenticated;

	public  string BannersUnityId = "YOUR_ADMOB_BANNER_UNIT_ID";
	public GADBannerSize size = GADBannerSize.SMART_BANNER;
	public TextAnchor anchor = TextAnchor.LowerCenter;
	
	void Awake()
	{
		SA_Singleton<SPFacebook>.instance.addEventListener("facebook_inited", OnInit);	
		SA_Singleton<SPFacebook>.instance.addEventListener("authentication_succeeded", OnAuth);
		SA_Singleton<SPFacebook>.instance.Init();

		// An already initialized controller is reused, and its banner unit is changed only when it
		// differs.
		if(SA_Singleton<AndroidAdMobController>.instance.IsInited)
		{
			if(!SA_Singleton<AndroidAdMobController>.instance.BannersUunitId.Equals(BannersUnityId)) {
				SA_Singleton<AndroidAdMobController>.instance.SetBannersUnitID(BannersUnityId);
			}
		} else {
			SA_Singleton<AndroidAdMobController>.instance.Init(BannersUnityId);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// The toast shows only while the FB key is 0, and the key is set to 1 right after.
		if(!PlayerPrefs.HasKey("FB")) {			
			PlayerPrefs.SetInt("FB", 0);
		}

		if(PlayerPrefs.GetInt("FB") == 0) {	
			SA_Singleton<AndroidNotificationManager>.instance.ShowToastNotification ("Facebook Features Have Just Been Added, Click On The Facebook Logo to Sign In!");
			PlayerPrefs.SetInt("FB",1);
		}

		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
		SA_Singleton<GooglePlayConnection>.instance.connect();
		}

		GoogleMobileAdBanner banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(anchor, size);
		if(banner.IsLoaded && !banner.IsOnScreen) {
			banner.Show();
		}
	}

	void Update()
	{
		// Active states are reapplied every frame, so the visible group always follows songLinks.
		// The login label is updated only in menu mode and reads IsLoggedIn, not IsAuthenticated.
		if(songLinks)
		{
			for(int i = 0; i < menuUI.Length; i++)
			{
				menuUI[i].SetActive(false);
			}

			for(int i = 0; i < songLinksUI.Length; i++)
			{
				songLinksUI[i].SetActive(true);
			}
		}

		else
		{
			for(int i = 0; i < menuUI.Length; i++)
			{
				menuUI[i].SetActive(true);
			}
			
			for(int i = 0; i < songLinksUI.Length; i++)
			{
				songLinksUI[i].SetActive(false);
			}

		if(SA_Singleton<SPFacebook>.instance.IsLoggedIn) {
			facebookText.text = "Logout";
		}

		else
		{
			facebookText.text = "Login";
		}

		}
	}
	
	public void level(string levelname)
	{
		Application.LoadLevel(levelname);
	}
	
	public void url(string URL)
	{
		Application.OpenURL(URL);
	}

	public void leaderboards()
	{
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById ("YOUR_LEADERBOARD_ID");
		}
		
		else
		{
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	public void achievements()
	{
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI ();
		}

		else
		{
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}

	public void songs()
	{
		songLinks = !songLinks;
	}

	public void facebook()
	{
		// Login does not set IsAuthenticated here; it becomes true when the
		// authentication_succeeded event calls OnAuth.
		if(IsAuthenticated)
		{
			SA_Singleton<SPFacebook>.instance.Logout ();
			IsAuthenticated = false;
		}

		else if(!IsAuthenticated)
		{
			SA_Singleton<SPFacebook>.instance.Login ();
		}
	}

	/// <summary>
	/// If a session is already logged in when SPFacebook finishes initializing, this marks the user
	/// as authenticated without a new login.
	/// </summary>
	private void OnInit() {
		if(SA_Singleton<SPFacebook>.instance.IsLoggedIn) {
			OnAuth();
		}	
	}
	
	private void OnAuth() {
		IsAuthenticated = true;
	}
}
