/*
 * Wraps a function so that each Call times it and records its result or exception. The optional
 * completion callback then receives the wrapper. The extension method runs many wrappers in
 * parallel and carries the WCF OperationContext onto each worker thread.
 */
using MiviNor.Enumerations.Constants;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace MiviNor.Common.Performance {
	public class OnTimedFunctionActionCaller<T> {
		readonly Stopwatch _stopWatch = new Stopwatch();

		readonly Func<T> _functionToMeasure;
		readonly Action<OnTimedFunctionActionCaller<T>> _onCompletedAction;

		public Exception ThrownException { get; private set; }
		public T Result { get; private set; }

		public int EllapsedMilliseconds { get { return (int)_stopWatch.ElapsedMilliseconds; } }

		public OnTimedFunctionActionCaller(Func<T> functionToMeasure, Action<OnTimedFunctionActionCaller<T>> onCompletedAction = null) {
			_functionToMeasure = functionToMeasure;
			_onCompletedAction = onCompletedAction;
		}

		/// <summary>
		/// Each call resets the stopwatch and clears any earlier exception. If the function throws,
		/// Result keeps its value from the previous call.
		/// </summary>
		public T Call() {
			_stopWatch.Reset();
			_stopWatch.Start();
			ThrownException = null;

			try {
				Result = _functionToMeasure();
				return Result;
			} catch(Exception ex) {
				ThrownException = ex;
				throw;
			}finally {
				_stopWatch.Stop();
				if(_onCompletedAction != null) {
					_onCompletedAction(this);
				}
			}
		}
	}

	public static class OnTimedFunctionActionCallerExtensions {
		public static void Call<T>(this IEnumerable<OnTimedFunctionActionCaller<T>> actions) {
			//We pass along the original OperationContext as well relative to WCF. We need this to communicate with the sessions.
			OperationContext orgOperContext = OperationContext.Current;
			// PLINQ may run items on pool threads where OperationContext.Current is unset, so it
			// is assigned for every item. Exceptions from Call come out of ForAll wrapped in an
			// AggregateException.
			actions.AsParallel().ForAll(a => {
				OperationContext.Current = orgOperContext;
				a.Call();
			});
		}
	}
}
