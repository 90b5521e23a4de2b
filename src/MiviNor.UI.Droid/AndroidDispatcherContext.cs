/*
 * Runs actions on the Android main thread. When the caller is already on the main looper, the
 * action runs inline. Otherwise it is posted to a Handler bound to the main looper, and either the
 * caller blocks until it finishes (DoInvoke) or the call returns at once (DoBeginInvoke).
 */
using Android.OS;
using System.Threading.Tasks;
using MiviNor.MobilePresenters.DalOverrides;

namespace MiviNor.UI.Droid
{
	public class AndroidDispatcherContext : DispatcherContextBase
	{
		private Handler _handler;

		public AndroidDispatcherContext()
		{
			_handler = new Handler(Looper.MainLooper);
		}

		protected override void DoInvoke(System.Action method)
		{
			// The inline path matters: waiting on the main thread for work posted to that same
			// thread would never finish.
			if (CheckAccess())
			{
				method();
				return;
			}
			var taskSource = new TaskCompletionSource<bool>();
			_handler.Post(() =>
			{
				method();
				taskSource.SetResult(true);
			});
			// Blocks the calling thread until the main thread has run the posted action and set
			// the result.
			taskSource.Task.Wait();
		}

		protected override void DoBeginInvoke(System.Action method)
		{
			if (CheckAccess())
			{
				method();
				return;
			}
			_handler.Post(method);
		}

		public override bool CheckAccess()
		{
            return Looper.MyLooper() == Looper.MainLooper;
		}

	}
}
