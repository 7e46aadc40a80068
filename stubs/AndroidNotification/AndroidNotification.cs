// Stand-in for the Android Native (Stans Assets) local-notification API (plain: keeps and prints the scheduled list; nothing is posted; not the real plug-in).
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationBuilder
{
	public AndroidNotificationBuilder(int id, string title, string message, int time) { Id = id; Title = title; Message = message; Time = time; }

	public int Id { get; private set; }
	public string Title { get; private set; }
	public string Message { get; private set; }
	public int Time { get; private set; }
	public string IconName { get; private set; }
	public string LargeIcon { get; private set; }

	public void SetIconName(string icon) { IconName = icon; }
	public void SetLargeIcon(string icon) { LargeIcon = icon; }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
	int lastId;
	public readonly List<AndroidNotificationBuilder> Scheduled = new List<AndroidNotificationBuilder>();

	public int GetNextId { get { return ++lastId; } }

	public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
	{
		Scheduled.Add(builder);
		Engine.Print("notification: scheduled #" + builder.Id + " \"" + builder.Title + "\" \"" + builder.Message + "\" in " + builder.Time + " s");
	}

	public void CancelAllLocalNotifications()
	{
		Engine.Print("notification: cancelled all (" + Scheduled.Count + ")");
		Scheduled.Clear();
	}
}
