// Stand-in for Prime31's TwitterManager (no Twitter here): the sign-in and request events, raised by the TwitterAndroid stand-in.
using System;

namespace Prime31
{
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void RaiseLoginSucceeded(string username)
		{
			if (loginSucceededEvent != null) {
				loginSucceededEvent(username);
			}
		}

		internal static void RaiseRequestDidFinish(object result)
		{
			if (requestDidFinishEvent != null) {
				requestDidFinishEvent(result);
			}
		}
	}
}
