/*
 * In builds defining DEBUG, records the name of each method calling WritelLineOnce in one static
 * set, guarded by a lock and emptied once it exceeds 1000 names.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace MiviNor.Common.Core
{
	public static class DebugHelper
	{
		[Conditional("DEBUG")]
		public static void WritelLineOnce(string message)
		{
			string key = new StackFrame(1).GetMethod().Name;

			lock (__writeLineOnceCallers)
			{
				if (!__writeLineOnceCallers.Contains(key))
				{
					if (__writeLineOnceCallers.Count > 1000) __writeLineOnceCallers.Clear();
					__writeLineOnceCallers.Add(key);
				}
			}
		}

		static readonly HashSet<string> __writeLineOnceCallers = new HashSet<string>();
	}
}
