// Stand-in for the device's local notifications (not rebuilt): it only keeps the scheduled list.
using System;
using System.Collections.Generic;

public static class Notifications
{
	public static List<string> scheduled = new List<string>();

	public static void RemoveAllLocalNotifications()
	{
		scheduled.Clear();
	}

	public static void ScheduleLocalNotification(DateTime when, string body, string title)
	{
		scheduled.Add(when.ToString("u") + " " + title + ": " + body);
	}
}
