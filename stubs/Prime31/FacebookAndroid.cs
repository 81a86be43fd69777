// Stand-in for Prime31's FacebookAndroid plugin (no Facebook here): logged out at first; a login succeeds without credentials; the share dialog is printed and reported posted.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FacebookAndroid
	{
		private static bool m_LoggedIn;

		public static void init(bool printDebug)
		{
		}

		public static bool isSessionValid()
		{
			return m_LoggedIn;
		}

		public static void login()
		{
			m_LoggedIn = true;
			Console.WriteLine("facebook: logged in");
			FacebookManager.RaiseSessionOpened();
		}

		public static void logout()
		{
			m_LoggedIn = false;
			Console.WriteLine("facebook: logged out");
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> pair in parameters) {
				parts.Add(pair.Key + "=" + pair.Value);
			}
			Console.WriteLine("facebook: share dialog posted: " + string.Join(", ", parts));
			Dictionary<string, object> result = new Dictionary<string, object>();
			result["completionGesture"] = "post";
			FacebookManager.RaiseShareDialogSucceeded(result);
		}
	}
}
