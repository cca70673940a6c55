/*
 * Cancels all pending local notifications when this object starts and schedules five reminders
 * when the app quits. Reminders set at one quit are therefore cleared the next time this Start
 * runs.
 */
using UnityEngine;

public class NotificationReminder : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
	}
	
	void OnApplicationQuit()
	{
		// Delays are in seconds and one day apart: 3600 * 24 = 86400 for the first, up to 3600 *
		// 120 for the fifth.
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification ("Come Back!", "Come Back And Play, The Ninja Needs You!", 3600 * 24); //One Day
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification ("Come Back!", "Did Someone Beat Your Highscore? Check If Someone Has Beaten You On The Leaderboards.", 3600 * 48); //Two Days
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification ("Come Back!", "Come Back! You Haven't Played In A Long Time!", 3600 * 72); //Three Days
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification ("Come Back!", "Ninjas Don't Run Away! Come Back!", 3600 * 96); //Four Days
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification ("Come Back!", "Come Back And Help The Ninja By Using The Power Of Gravity!", 3600 * 120); //Five Days
	}
}
