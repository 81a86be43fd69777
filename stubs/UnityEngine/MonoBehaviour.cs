// Stand-in for Unity's MonoBehaviour (engine not available here): scripts with lifecycle messages
// (called by name from Engine), coroutines and Invoke timers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_AwakeCalled;
		internal bool m_StartCalled;
		internal readonly List<Coroutine> m_RunningCoroutines = new List<Coroutine>();
		internal readonly List<Engine.InvokeTimer> m_InvokeTimers = new List<Engine.InvokeTimer>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_RunningCoroutines.ToArray())
			{
				c.Stop();
			}
		}

		public void Invoke(string methodName, float time)
		{
			m_InvokeTimers.Add(new Engine.InvokeTimer(methodName, Time.realtimeSinceStartup + time));
		}
	}
}
