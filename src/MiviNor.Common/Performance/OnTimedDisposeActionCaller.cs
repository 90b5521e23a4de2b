/*
 * Measures the time from construction to the first Dispose, then passes itself to the optional
 * callback so the callback can read EllapsedMilliseconds.
 */
using System;
using System.Diagnostics;

namespace MiviNor.Common.Performance {
	public class OnTimedDisposeActionCaller : IDisposable {
		private readonly Stopwatch _stopWatch = new Stopwatch();

		private readonly Action<OnTimedDisposeActionCaller> _disposeAction;

		public int EllapsedMilliseconds { get { return (int)_stopWatch.ElapsedMilliseconds; } }
		private bool _isDisposed;

		public OnTimedDisposeActionCaller(Action<OnTimedDisposeActionCaller> disposeAction = null) {
			_stopWatch.Start();
			_disposeAction = disposeAction;
		}

		public void Dispose() {
			// Later Dispose calls do nothing. Because the flag is set in finally, a callback that
			// throws is still never run a second time.
			if(_isDisposed)
				return;
			try {
				_stopWatch.Stop();
				if(_disposeAction != null) {
					_disposeAction(this);
				}
			} finally {
				_isDisposed = true;
			}
		}
	}
}
