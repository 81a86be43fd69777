// Stand-in for Unity's AndroidJavaClass and AndroidJavaObject (engine not available here): there is
// no Android here, so making one throws, as it does off the phone.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new NotSupportedException("no Android here: cannot reach Java class " + className);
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
			throw new NotSupportedException("no Android here");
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
