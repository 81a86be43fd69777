// Stand-in for Prime31's Facebook Graph helper (no Facebook here): a post is printed and reported done.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class Facebook
	{
		private static Facebook m_Instance = new Facebook();

		public static Facebook instance
		{
			get { return m_Instance; }
		}

		// The completion handler gets (error, result); error is null here as every post succeeds.
		public void postImage(byte[] image, string message, Action<string, object> completionHandler)
		{
			Console.WriteLine("facebook: posted with a " + image.Length + " byte image: " + message);
			Done(completionHandler);
		}

		public void postMessage(string message, Action<string, object> completionHandler)
		{
			Console.WriteLine("facebook: posted: " + message);
			Done(completionHandler);
		}

		private void Done(Action<string, object> completionHandler)
		{
			if (completionHandler != null) {
				completionHandler(null, new Dictionary<string, object>());
			}
		}
	}
}
