// Stand-in for Prime31's EtceteraAndroid phone plugin (Android is not here): local reminders are kept in a list, alerts and review prompts are printed.
using System;
using System.Collections;
using System.Collections.Generic;

public static class EtceteraAndroid
{
	public class ScheduledNotification
	{
		public int Id;
		public long Seconds;
		public string Title;
		public string Text;
	}

	// Ids handed out by scheduleNotification without a request code start above the game's own
	// request codes (days * 10 + i), so they do not replace its weekly reminders.
	private const int FIRST_AUTO_ID = 1000;

	private static int m_NextId = FIRST_AUTO_ID;
	private static List<ScheduledNotification> m_Scheduled = new List<ScheduledNotification>();

	public static event Action<IDictionary> localNotificationWasReceivedAtLaunchEvent;

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		int id = m_NextId;
		m_NextId++;
		return scheduleNotification(secondsFromNow, title, subtitle, tickerText, extraData, id);
	}

	// As on the phone, a reminder with a request code already scheduled replaces that one.
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		cancelNotification(requestCode);
		ScheduledNotification notification = new ScheduledNotification();
		notification.Id = requestCode;
		notification.Seconds = secondsFromNow;
		notification.Title = title;
		notification.Text = subtitle;
		m_Scheduled.Add(notification);
		Console.WriteLine("reminder scheduled #" + requestCode + " in " + secondsFromNow + "s: " + subtitle);
		return requestCode;
	}

	public static void cancelNotification(int requestCode)
	{
		m_Scheduled.RemoveAll(n => n.Id == requestCode);
	}

	public static void cancelAllNotifications()
	{
		m_Scheduled.Clear();
		Console.WriteLine("reminders cancelled");
	}

	// For the host: the phone's user taps the Nth scheduled reminder (1-based), which opens the game
	// with the reminder's text.
	public static void TapNotification(int index1Based)
	{
		ScheduledNotification notification = m_Scheduled[index1Based - 1];
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["alertBody"] = notification.Text;
		if (localNotificationWasReceivedAtLaunchEvent != null) {
			localNotificationWasReceivedAtLaunchEvent(data);
		}
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		Console.WriteLine("alert: " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void askForReviewNow(string title, string message)
	{
		Console.WriteLine("review prompt: " + title + ": " + message);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message)
	{
		Console.WriteLine("review prompt after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + "h first, every " + hoursBetweenPrompts + "h: " + title + ": " + message);
	}
}
