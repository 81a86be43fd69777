// Stand-in for Unity's AudioClip and AudioSource (engine not available here): there is no speaker,
// so a source prints what would sound, one line: an effect by its clip's name, a track when it
// starts and when it stops.
using System;

namespace UnityEngine
{
	/// <summary>A sound; no samples are kept, only its name.</summary>
	public class AudioClip : Object
	{
		internal AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		private bool m_IsPlaying;

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return m_IsPlaying; }
		}

		public void Play()
		{
			m_IsPlaying = true;
			Console.WriteLine("sound: play " + clip.name);
		}

		public void Stop()
		{
			if (m_IsPlaying)
			{
				m_IsPlaying = false;
				Console.WriteLine("sound: stop " + clip.name);
			}
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}
}
