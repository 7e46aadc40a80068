/*
 * Schedules local notifications when the app goes to the background and cancels them all when it
 * comes back, so they fire only while the app stays paused or closed and are set again on each
 * pause.
 */
using Dortefen.Localize;
using SA.Common.Pattern;
using System;
using UnityEngine;

public class NotificationManager : SingletonBehaviour<NotificationManager>
{
	/// <summary>
	/// 604800 seconds is seven days; the second interval, 2592000, is thirty days.
	/// </summary>
	private const int RetentionNortificationIntervalSec1 = 604800;

	private const int RetentionNortificationIntervalSec2 = 2592000;

	private const string AndroidNotificationIcon = "app_icon";

	private const string AndroidNotificationSmallIcon = "android_small_icon";

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			RetentionNortification();
			GiftNortification();
		}
		else
		{
			ClearLocalNotification();
		}
	}

	public void RequestNotificationPermition()
	{
	}

	public void ClearLocalNotification()
	{
		ClearBadge();
		Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
	}

	private void RetentionNortification()
	{
		string message = Localization.Get("notification_retention1");
		ScheduleLocalNotification(message, RetentionNortificationIntervalSec1);
		message = Localization.Get("notification_retention2");
		ScheduleLocalNotification(message, RetentionNortificationIntervalSec2);
	}

	/// <summary>
	/// Scheduled only when GiftManager.CheckInterval returns false; the delay is GetInterval cut to
	/// whole seconds, so 90.7 s becomes 90.
	/// </summary>
	private void GiftNortification()
	{
		if (GiftManager.CheckInterval())
		{
			return;
		}
		TimeSpan interval = GiftManager.GetInterval();
		int seconds = (int)interval.TotalSeconds;
		string message = Localization.Get("notification_freegift");
		ScheduleLocalNotification(message, seconds);
	}

	private void ScheduleLocalNotification(string message, int seconds)
	{
		// Each notification takes a fresh id from GetNextId and uses the localised title_name as
		// its title.
		AndroidNotificationBuilder builder = new AndroidNotificationBuilder(Singleton<AndroidNotificationManager>.Instance.GetNextId, Localization.Get("title_name"), message, seconds);
		builder.SetIconName(AndroidNotificationSmallIcon);
		builder.SetLargeIcon(AndroidNotificationIcon);
		Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);
	}

	private void ClearBadge()
	{
	}
}
