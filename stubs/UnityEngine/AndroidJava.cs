// Stand-in for Unity's AndroidJavaClass and AndroidJavaObject (engine not available here): the
// phone's Java side, plain: making one does not throw, and a static call is printed with its class
// and method; the other calls find no Android here.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			throw new NotSupportedException("no Android here");
		}

		public void Call(string methodName, params object[] args)
		{
			throw new NotSupportedException("no Android here");
		}

		public T GetStatic<T>(string fieldName)
		{
			throw new NotSupportedException("no Android here");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("java: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
