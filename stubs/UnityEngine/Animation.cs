// Stand-in for Unity's legacy Animation (engine not available here): there are no clips, so it only
// keeps whether (and which clip) is playing until Stop, and prints what starts playing.
using System;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private bool m_Playing;
		private string m_Clip = "";

		public bool Play()
		{
			return Play("");
		}

		public bool Play(string animation)
		{
			m_Playing = true;
			m_Clip = animation;
			Console.WriteLine("animation: " + name + " plays" + (animation == "" ? "" : " " + animation));
			return true;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public bool IsPlaying(string name)
		{
			return m_Playing && m_Clip == name;
		}
	}
}
