/*
 * Collects disposables and releases them together. Dispose releases each registered object once
 * under the set's lock, gathers any exceptions, marks itself disposed and then rethrows them as
 * one AggregateException.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Common
{
	public class Disposables : IDisposable
	{
		private HashSet<IDisposable> _disposables = new HashSet<IDisposable>();
		private volatile bool _isDisposed;
		private List<Exception> _exceptions;

		public List<Exception> Exceptions
		{
			get { return _exceptions; }
		}

		public bool IsDisposed
		{
			get { return _isDisposed; }
		}

		public void DisposeLater(IDisposable d)
		{
			lock (_disposables)
			{
				_disposables.Add(d);
			}
		}

		public void CancelDisposeLater(IDisposable d)
		{
			lock (_disposables)
			{
				_disposables.Remove(d);
			}
		}

		public void Dispose()
		{
			// A second call returns at once, so exceptions from the first call are not thrown
			// again.
			if (_isDisposed)
				return;

			try
			{
				lock (_disposables)
				{
					foreach (var d in _disposables)
					{
						try
						{
							d.Dispose();
						}
						catch (Exception exc)
						{
							if (_exceptions == null)
								_exceptions = new List<Exception>();

							_exceptions.Add(exc);
						}
					}

					_disposables.Clear();
				}
			}
			finally
			{
				// Set in finally so that a failure inside the loop still stops Dispose from
				// running twice.
				_isDisposed = true;
			}

			if (_exceptions != null)
				throw new AggregateException(_exceptions);
		}
	}
}
