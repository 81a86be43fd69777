// Stand-in for Unity's legacy Animation (engine not available here): there are no clips, so it only
// prints what starts playing.
using System;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play()
		{
			return Play("");
		}

		public bool Play(string animation)
		{
			Console.WriteLine("animation: " + name + " plays" + (animation == "" ? "" : " " + animation));
			return true;
		}

		public void Stop()
		{
		}
	}
}
