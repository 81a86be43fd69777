// Stand-in for the Google Analytics plugin (no analytics here): each view and event is printed as one line.
using System;

public static class GoogleAnalytics
{
	public static void SendView(string screenName)
	{
		Console.WriteLine("analytics view: " + screenName);
	}

	public static void SendEvent(string category, string action, string label, long value = 0)
	{
		Console.WriteLine("analytics event: " + category + " / " + action + " / " + label + " / " + value);
	}
}
