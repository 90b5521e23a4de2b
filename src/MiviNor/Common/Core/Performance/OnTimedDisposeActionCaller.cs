/*
 * Times a scope from construction to disposal, then passes itself to an optional action that can
 * read EllapsedMilliseconds.
 */
using System;
using System.Diagnostics;

#region using

#endregion

namespace MiviNor.Common.Core.Performance
{
	public class OnTimedDisposeActionCaller : IDisposable
	{
		private Stopwatch _stopWatch = new Stopwatch();
		private Action<OnTimedDisposeActionCaller> _disposeAction;
		private bool _isDisposed;
		/// <summary>
		/// Milliseconds are cast to int; the stopwatch keeps running until Dispose.
		/// </summary>
		public int EllapsedMilliseconds => (int) _stopWatch.ElapsedMilliseconds;

		public OnTimedDisposeActionCaller(Action<OnTimedDisposeActionCaller> disposeAction = null)
		{
			_stopWatch.Start();
			_disposeAction = disposeAction;
		}

		public void Dispose()
		{
			// Only the first Dispose stops the clock and runs the action. The flag is set in
			// finally, so even a throwing action is never rerun.
			if (_isDisposed) return;

			try
			{
				_stopWatch.Stop();
				_disposeAction?.Invoke(this);
			}
			finally
			{
				_isDisposed = true;
			}
		}
	}
}
