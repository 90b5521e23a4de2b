/*
 * Sets up the app at process start: it registers the broadcast receiver, sends uncaught Android
 * exceptions to the error handler, and starts App Center analytics and crash reporting. Hooks
 * attach a crash log file to reports and show the upload outcome as a toast. The static Instance
 * points to the running application. Activity holds whatever activity other code stores there, and
 * the toasts are shown on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Runtime;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.UI.Droid.Infrastructure;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Crashes = Microsoft.AppCenter.Crashes.Crashes;

namespace MiviNor.UI.Droid
{
	[Application]
	public class MainApplication : Application
	{
		public static MainApplication Instance { get; private set; }

		protected MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Instance = this;
		}

		public MainApplication()
		{
			Instance = this;
		}

		public BaseActivity Activity { get; set; }

		public override void OnCreate()
		{
			base.OnCreate();
			Instance = this;
			MiviNorBroadcastReceiver.Register(this);
			// An exception that no code caught shows the error screen through the error handler Setup registers.
			AndroidEnvironment.UnhandledExceptionRaiser += (sender, e) =>
			{
				MiviNor.CommonMobile.Bootstrapper.Container.Resolve<IErrorHandler>().ShowException(e.Exception);
				// Marking the exception handled tells the runtime it has been dealt with, so the
				// runtime's default crash handling is not applied.
				e.Handled = true;
			};
			// These hooks are attached before AppCenter.Start, so they are already in place when
			// the first reports are sent.
			Crashes.GetErrorAttachments += AppCenterGetErrorAttachments;
			Crashes.SentErrorReport += (sender, e) => { AppCenterWasSent(true); };
			Crashes.FailedToSendErrorReport += (sender, e) => { AppCenterWasSent(false); };

			AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
			AppCenter.Start(Setup.AppCenterToken, typeof(Analytics), typeof(Crashes));
		}

		private IEnumerable<ErrorAttachmentLog> AppCenterGetErrorAttachments(ErrorReport report)
		{
			var AppCenterPath = Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.Personal), "appcentercrash.log");
			// If the file does not exist the sequence is empty and the report is sent with no
			// attachment.
			if (File.Exists(AppCenterPath))
			{
				yield return ErrorAttachmentLog.AttachmentWithText(File.ReadAllText(AppCenterPath), AppCenterPath);
			}
		}

		private void AppCenterWasSent(bool successfully)
		{
#pragma warning disable IDE1006 // Naming Styles
			// The toast is posted through the dispatcher. If either the provider or the dispatcher
			// context is null, no toast is shown.
			ApplicationObjectsProvider.Instance?.Get<IDispatcherContext>()?.BeginInvoke(() =>
#pragma warning restore IDE1006 // Naming Styles
			{
				if (Instance?.Activity != null)
				{
					Android.Widget.Toast.MakeText(Instance.Activity, successfully ? MiviNor.Common.ClientLocalizableResources.Resource.CrashReportSentSuccessfully : MiviNor.Common.ClientLocalizableResources.Resource.CrashReportSendingFailed, Android.Widget.ToastLength.Short).Show();
				}
			});
		}
	}
}
