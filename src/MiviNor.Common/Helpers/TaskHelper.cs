using System;
using System.Threading.Tasks;

namespace MiviNor.Common.Helpers {
	public static class TaskHelper {
		/// <summary>
		/// Observes all exceptions thrown by the task when it faults and then
		/// invokes the optional callback.
		/// </summary>
		public static Task LogExceptions(this Task task, Action callback = null) {
			// With OnlyOnFaulted the callback never runs on success or cancellation, and the
			// returned continuation is then cancelled. Reading t.Exception marks the fault as
			// observed.
			return task.ContinueWith(t => {
				if(t.Exception != null) {
					foreach(Exception exception in t.Exception.Flatten().InnerExceptions) {
						LogException(exception);
					}
				}
				if(callback != null) {
					callback();
				}
			}, TaskContinuationOptions.OnlyOnFaulted);
		}

		private static void LogException(Exception ex) {
		}
	}
}
