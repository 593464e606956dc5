// Stand-in for Unity's Debug (UnityEngine): the console. Each message is one line on standard output ("Warning: " /
// "Error: " prefixes for warnings and errors; newlines in a message become spaces).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		private static readonly object s_Lock = new object();

		private static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			text = (text ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
			lock (s_Lock)
			{
				Console.Out.WriteLine(prefix + text);
			}
		}

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void Log(object message, Object context)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		/// <summary>One line: "Error: TYPE: MESSAGE at FIRST-STACK-FRAME".</summary>
		public static void LogException(Exception exception)
		{
			if (exception == null)
			{
				Write("Error: ", "null exception");
				return;
			}
			string line = exception.GetType().FullName + ": " + exception.Message;
			string stack = exception.StackTrace;
			if (!string.IsNullOrEmpty(stack))
			{
				string first = stack.Split('\n')[0].Trim();
				if (first.StartsWith("at ", StringComparison.Ordinal))
				{
					first = first.Substring(3);
				}
				line += " at " + first;
			}
			Write("Error: ", line);
		}
	}
}
