/*
 * Task helpers: a WhenAll that returns an already completed task for an empty sequence, a lazily
 * created completed task, and FromResult built on TaskCompletionSource.
 */
using System.Linq;
using System.Threading.Tasks;

namespace MiviNor.Common.Core.Helpers
{
	public static class TaskHelper3
	{
		private static Task _completedTask;

		public static Task WhenAll(System.Collections.Generic.IEnumerable<Task> tasks)
		{
			// The sequence is enumerated once by Any and again by Task.WhenAll.
			return tasks.Any() ? Task.WhenAll(tasks) : CompletedTask;
		}

		public static Task CompletedTask
		{
            get
            {
                // Created on first read and then reused, so later reads return the same completed
                // task.
                if (_completedTask == null)
                {
                    var source = new TaskCompletionSource<bool>();
                    source.SetResult(result: true);
                    _completedTask = source.Task;
                }

                return _completedTask;
            }
		}

		public static Task<T> FromResult<T>(T result)
		{
			var source = new TaskCompletionSource<T>();
			source.SetResult(result);
			return source.Task;
		}
	}
}
