// Stand-in for Prime31's TwitterAndroid plugin (no Twitter here): logged out at first; a login succeeds without credentials; a post is printed and reported done.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class TwitterAndroid
	{
		private static bool m_LoggedIn;

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
		}

		public static bool isLoggedIn()
		{
			return m_LoggedIn;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			m_LoggedIn = true;
			Console.WriteLine("twitter: logged in");
			TwitterManager.RaiseLoginSucceeded("player");
		}

		public static void logout()
		{
			m_LoggedIn = false;
			Console.WriteLine("twitter: logged out");
		}

		public static void postStatusUpdate(string status)
		{
			Console.WriteLine("twitter: posted: " + status);
			Done(status);
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			Console.WriteLine("twitter: posted with a " + image.Length + " byte image: " + status);
			Done(status);
		}

		private static void Done(string status)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			result["text"] = status;
			TwitterManager.RaiseRequestDidFinish(result);
		}
	}
}
