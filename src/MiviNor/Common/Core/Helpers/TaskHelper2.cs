/*
 * Task helpers that start work on the default scheduler and attach fault-logging continuations.
 * Each LogExceptions continuation runs only when the task faults, because cancelled and successful
 * outcomes are excluded. It flattens the AggregateException, appends every inner exception to the
 * shared static ring buffer and stores the flattened exception in LastException. It then runs the
 * optional callback synchronously on the completing thread.
 */
#region using
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
#endregion



namespace MiviNor.Common.Core.Helpers
{
	public static class TaskHelper2
	{
		public static Task StartNew(Action action)
		{
			// Giving TaskScheduler.Default explicitly keeps the action off any ambient
			// TaskScheduler.Current.
			return Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
		}

		public static Task LogExceptions(this Task task, IExceptionReportingModel viewModel, Action callback = null)
		{
			return task.ContinueWith(t =>
			{
				// Flatten unwraps nested aggregates, so each real failure is logged on its own.
				AggregateException exp = t.Exception.Flatten();

				foreach (Exception ex in exp.InnerExceptions)
				{
					LogException(ex);
				}
				LastException = exp;
				// The view-model overload also hands the flattened exception to the view model
				// before the callback.
				viewModel.ExecuteAsyncException = exp;
				callback?.Invoke();
			},
			TaskContinuationOptions.ExecuteSynchronously |
			TaskContinuationOptions.NotOnCanceled |
			TaskContinuationOptions.NotOnRanToCompletion);
			
		}

        /// <summary>
        /// Shared ring buffer of recent task exceptions, holding 201 slots.
        /// </summary>
        public static CycleLogBuffer<Exception> _exceptionBuffer = new CycleLogBuffer<Exception>();

	    public static Exception LastException { get; set; }

		public static Task LogExceptions(this Task task, Action callback = null)
		{
			return task.ContinueWith(t =>
			{
				if (t.Exception != null)
				{
					AggregateException exp = t.Exception.Flatten();

					LastException = exp;

					foreach (Exception ex in exp.InnerExceptions)
					{
						LogException(ex);
					}
				}

				if (callback != null)
				{
					callback();
				}

			},
			TaskContinuationOptions.ExecuteSynchronously |
			TaskContinuationOptions.NotOnCanceled |
			TaskContinuationOptions.NotOnRanToCompletion);
		}

		private static void LogException(Exception ex)
		{
            _exceptionBuffer.AppendItem(ex);
		}
	}
}
