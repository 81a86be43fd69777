/*
 * Static helpers that write a count of seconds into a UILabel, prefixed by afterText. Below 60
 * seconds every variant shows two-digit seconds followed by secondChar, and longer spans switch to
 * colon-separated fields.
 */
using UnityEngine;
using System;

public class SSTimeTool
{
	#region API
	public static void SetTimeLabelHourMinute( UILabel label, int seconds, string secondChar = "", string afterText = "" )
	{
		if( seconds >= 60 )
		{
			// Adding a minute before formatting rounds partial minutes up: 3599 s becomes 3659 s,
			// which is 1 h 0 min 59 s and shows as 01:00, while 90 s becomes 150 s and shows as
			// 00:02.
			TimeSpan span = TimeSpan.FromSeconds( seconds + 60 );
			label.text = string.Format( "{0}{1:D2}:{2:D2}", afterText, span.Hours, span.Minutes );
		}
		else
		{
			TimeSpan span = TimeSpan.FromSeconds( seconds );
			label.text = string.Format( "{0}{1:D2}{2}", afterText, span.Seconds, secondChar );
		}
	}

	public static void SetTimeLabelMinuteSecond( UILabel label, int seconds, string secondChar = "", string afterText = "" )
	{
		if( seconds >= 60 )
		{
			TimeSpan span = TimeSpan.FromSeconds( seconds );
			// TimeSpan.Minutes is only the 0-59 component, so 3725 s (1 h 2 min 5 s) shows as
			// 02:05.
			label.text = string.Format( "{0}{1:D2}:{2:D2}", afterText, span.Minutes, span.Seconds );
		}
		else
		{
			TimeSpan span = TimeSpan.FromSeconds( seconds );
			label.text = string.Format( "{0}{1:D2}{2}", afterText, span.Seconds, secondChar );
		}
	}

	public static void SetTimeLabelHourMinuteSeconds( UILabel label, int seconds, string secondChar = "", string afterText = "" )
	{
		if( seconds >= 3600 )
		{
			TimeSpan span = TimeSpan.FromSeconds( seconds );
			label.text = string.Format( "{0}{1:D2}:{2:D2}:{3:D2}", afterText, span.Hours, span.Minutes, span.Seconds );
		}
		else if( seconds >= 60 )
		{
			TimeSpan span = TimeSpan.FromSeconds( seconds );
			label.text = string.Format( "{0}{1:D2}:{2:D2}", afterText, span.Minutes, span.Seconds );
		}
		else
		{
			TimeSpan span = TimeSpan.FromSeconds( seconds );
			label.text = string.Format( "{0}{1:D2}{2}", afterText, span.Seconds, secondChar );
		}
	}
	#endregion
}
