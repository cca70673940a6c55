// Stand-in for the Android plug-in (Google Play Games, Facebook, AdMob, notifications, dialogs and
// sharing): no device and no service behind it. Each call prints a line naming its service and
// keeps what the game reads back; only the members that the game's scripts call are here.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One instance of each service, which outlives scene loads.</summary>
public class SA_Singleton<T> where T : new()
{
	static T current;

	public static T instance
	{
		get
		{
			if (current == null)
				current = new T();
			return current;
		}
	}

	/// <summary>Drops the instance, as a restart of the app does.</summary>
	public static void Reset() { current = default(T); }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	GPConnectionState connection = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state { get { return instance.connection; } }

	/// <summary>
	/// Google Play Games signs in asynchronously and can fail or be cancelled; this stub connects
	/// at once and always succeeds.
	/// </summary>
	public void connect()
	{
		connection = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine("[Play Games] signed in");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public readonly HashSet<string> unlocked = new HashSet<string>();
	public readonly SortedDictionary<string, int> steps = new SortedDictionary<string, int>();
	public readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();

	public void UnlockAchievementById(string id)
	{
		if (unlocked.Add(id))
			Console.WriteLine("[Play Games] achievement unlocked: " + id);
	}

	public void IncrementAchievementById(string id, int count)
	{
		int done;
		steps.TryGetValue(id, out done);
		steps[id] = done + count;
		Console.WriteLine("[Play Games] achievement " + id + ": " + steps[id] + " steps");
	}

	/// <summary>
	/// Keeps the best score per id only in memory; nothing reaches a Google Play leaderboard.
	/// </summary>
	public void SubmitScore(string leaderboardId, long score)
	{
		long old;
		if (best.TryGetValue(leaderboardId, out old) && old >= score)
			return;
		best[leaderboardId] = score;
		Console.WriteLine("[Play Games] leaderboard " + leaderboardId + ": new best " + score);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		long score;
		Console.WriteLine("[Play Games] shows leaderboard " + leaderboardId + ": "
			+ (best.TryGetValue(leaderboardId, out score) ? "best " + score : "no score yet"));
	}

	public void ShowAchievementsUI()
	{
		List<string> shown = new List<string>(unlocked);
		foreach (KeyValuePair<string, int> pair in steps)
			shown.Add(pair.Key + " (" + pair.Value + " steps)");
		Console.WriteLine("[Play Games] shows achievements: " + (shown.Count == 0 ? "none yet" : string.Join(", ", shown)));
	}
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	public bool IsLoggedIn { get; private set; }

	public void addEventListener(string eventName, Action handler)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<Action>();
		listeners[eventName].Add(handler);
	}

	void Fire(string eventName)
	{
		if (listeners.ContainsKey(eventName))
			foreach (Action handler in listeners[eventName].ToArray())
				handler();
	}

	public void Init()
	{
		Console.WriteLine("[Facebook] ready");
		Fire("facebook_inited");
	}

	/// <summary>
	/// The Facebook SDK logs in through a dialog that can fail or be cancelled; this stub succeeds
	/// at once and runs the authentication_succeeded handlers inside this call.
	/// </summary>
	public void Login()
	{
		IsLoggedIn = true;
		Console.WriteLine("[Facebook] logged in");
		Fire("authentication_succeeded");
	}

	public void Logout()
	{
		IsLoggedIn = false;
		Console.WriteLine("[Facebook] logged out");
	}

	public void PostImage(string message, Texture2D image)
	{
		Console.WriteLine("[Facebook] posts \"" + message + "\" with a " + image.width + "x" + image.height + " picture");
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public bool IsInited { get; private set; }
	public string BannersUunitId { get; private set; }
	public string InterstisialUnitId { get; private set; }

	public void Init(string unitId)
	{
		IsInited = true;
		BannersUunitId = unitId;
		InterstisialUnitId = unitId;
		Console.WriteLine("[AdMob] set up with unit " + unitId);
	}

	public void SetBannersUnitID(string unitId)
	{
		BannersUunitId = unitId;
		Console.WriteLine("[AdMob] banner unit " + unitId);
	}

	public void SetInterstisialsUnitID(string unitId)
	{
		InterstisialUnitId = unitId;
		Console.WriteLine("[AdMob] interstitial unit " + unitId);
	}

	/// <summary>
	/// AdMob loads a banner over the network; this stub reports it loaded as soon as it is created.
	/// </summary>
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		Console.WriteLine("[AdMob] " + size + " banner of unit " + BannersUunitId + " loaded at " + anchor);
		return new GoogleMobileAdBanner { IsLoaded = true };
	}

	public void StartInterstitialAd()
	{
		Console.WriteLine("[AdMob] shows an interstitial of unit " + InterstisialUnitId);
	}
}

public class GoogleMobileAdBanner
{
	public bool IsLoaded { get; internal set; }
	public bool IsOnScreen { get; private set; }

	public void Show()
	{
		IsOnScreen = true;
		Console.WriteLine("[AdMob] banner shown");
	}
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	/// <summary>Kept notifications: title, message and the delay in seconds.</summary>
	public readonly List<Tuple<string, string, int>> scheduled = new List<Tuple<string, string, int>>();

	public void ShowToastNotification(string message)
	{
		Console.WriteLine("[toast] " + message);
	}

	/// <summary>
	/// Notifications are only listed here and never delivered, unlike Android, which shows them
	/// after the delay.
	/// </summary>
	public void ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled.Add(Tuple.Create(title, message, seconds));
		Console.WriteLine("[notifications] \"" + title + "\" in " + seconds + " s: " + message);
	}

	public void CancelAllLocalNotifications()
	{
		Console.WriteLine("[notifications] " + scheduled.Count + " cancelled");
		scheduled.Clear();
	}
}

public static class AndroidRateUsPopUp
{
	public static void Create(string title, string message, string url)
	{
		Console.WriteLine("[dialog] " + title + " " + message + " (" + url + ")");
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D image, string target)
	{
		Console.WriteLine("[share] \"" + caption + "\" \"" + message + "\" with a " + image.width + "x" + image.height + " picture");
	}
}
