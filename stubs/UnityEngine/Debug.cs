// Stand-in for Unity's Debug (engine not available here): one line per message on standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log: " + message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}

		public static void LogException(Exception exception)
		{
			// Inner exceptions follow, as Mono prints them; the place is where the innermost was thrown.
			string text = exception.GetType().Name + ": " + exception.Message;
			while (exception.InnerException != null)
			{
				exception = exception.InnerException;
				text += " ---> " + exception.GetType().Name + ": " + exception.Message;
			}
			Console.WriteLine("exception: " + text + " (at " + Where(exception) + ")");
		}

		// Class.Method that threw, the first frame outside .NET's own libraries; a coroutine's
		// generated "<Method>d__N" class names its method.
		private static string Where(Exception exception)
		{
			System.Reflection.MethodBase method = exception.TargetSite;
			foreach (System.Diagnostics.StackFrame frame in new System.Diagnostics.StackTrace(exception).GetFrames())
			{
				System.Reflection.MethodBase m = frame.GetMethod();
				if (m != null && m.DeclaringType != null && !m.DeclaringType.Assembly.GetName().Name.StartsWith("System") && m.DeclaringType.Assembly != typeof(object).Assembly)
				{
					method = m;
					break;
				}
			}
			if (method == null || method.DeclaringType == null)
			{
				return "unknown";
			}
			Type type = method.DeclaringType;
			string name = method.Name;
			if (type.Name.StartsWith("<") && type.Name.IndexOf('>') > 1 && type.DeclaringType != null)
			{
				name = type.Name.Substring(1, type.Name.IndexOf('>') - 1);
				type = type.DeclaringType;
			}
			return type.Name + "." + name;
		}
	}
}
