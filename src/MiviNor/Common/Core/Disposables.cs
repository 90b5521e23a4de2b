/*
 * Collects disposables to release together. DisposeLater registers an object, CancelDisposeLater
 * withdraws it, and Dispose disposes each one under the set's lock, collecting any failures
 * instead of stopping. Those failures are then thrown together as one AggregateException.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Common.Core
{
	public class Disposables : IDisposable
	{
		public List<Exception> Exceptions { get; private set; }	// Hmmm, should not publicly declare an List...

		private volatile bool _isDisposed;
		public bool IsDisposed
		{
			get { return _isDisposed; }
		}

		private HashSet<IDisposable> _disposables = new HashSet<IDisposable>();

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
			// Once the flag is set, repeated calls return at once, so collected failures are
			// thrown only by the first Dispose.
			if (_isDisposed)
				return;

			try
			{
				lock (_disposables)
				{
					foreach (IDisposable d in _disposables)
					{
						try
						{
							d.Dispose();
						}
						catch (Exception ex)
						{
							if (Exceptions == null)
								Exceptions = new List<Exception>();

							Exceptions.Add(ex);
						}
					}

					_disposables.Clear();
				}
			}
			finally
			{
				_isDisposed = true;
			}

			if (Exceptions != null)
				throw new AggregateException(Exceptions);
		}
	}
}
