// Stand-in for Prime31's FacebookManager (no Facebook here): the sign-in and share events, raised by the FacebookAndroid stand-in.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;

		internal static void RaiseSessionOpened()
		{
			if (sessionOpenedEvent != null) {
				sessionOpenedEvent();
			}
		}

		internal static void RaiseShareDialogSucceeded(Dictionary<string, object> result)
		{
			if (shareDialogSucceededEvent != null) {
				shareDialogSucceededEvent(result);
			}
		}
	}
}
