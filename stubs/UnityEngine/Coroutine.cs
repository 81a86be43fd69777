// Stand-in for Unity's coroutine types (engine not available here): a Coroutine runs an
// IEnumerator step by step on the frame loop; what it yields says when it goes on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		// What the routine waits for, the frame it yielded in, and for WaitForSeconds the time.
		private object m_Wait;
		private int m_WaitFrame;
		private float m_WaitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Root = routine;
			m_Stack.Push(routine);
		}

		internal bool WaitsForEndOfFrame
		{
			get { return m_Wait is WaitForEndOfFrame; }
		}

		// Whether the routine may go on in the coroutine phase of this frame.
		internal bool IsReady()
		{
			if (m_Done || m_Wait is WaitForEndOfFrame)
			{
				return false;
			}
			if (m_Wait is WaitForSeconds)
			{
				return Time.realtimeSinceStartup >= m_WaitUntil;
			}
			if (m_Wait is Coroutine)
			{
				return ((Coroutine)m_Wait).m_Done;
			}
			if (m_Wait is WWW)
			{
				return ((WWW)m_Wait).isDone;
			}
			// null, a number or anything else: the next frame.
			return m_WaitFrame < Time.frameCount;
		}

		// Runs the routine to its next yield; a yielded IEnumerator runs inside it at once.
		internal void Step()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Stop();
						// A routine that waits for this one goes on at once, as in Unity.
						foreach (Coroutine waiting in Engine.s_Coroutines.ToArray())
						{
							if (waiting.m_Wait == this && !waiting.m_Done)
							{
								waiting.Step();
							}
						}
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					m_Stack.Push((IEnumerator)current);
					continue;
				}
				m_Wait = current;
				m_WaitFrame = Time.frameCount;
				if (current is WaitForSeconds)
				{
					m_WaitUntil = Time.realtimeSinceStartup + ((WaitForSeconds)current).m_Seconds;
				}
				return;
			}
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_RunningCoroutines.Remove(this);
			Engine.s_Coroutines.Remove(this);
		}
	}
}
