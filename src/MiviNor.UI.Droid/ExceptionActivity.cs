/*
 * Full-screen error page that shows a localized title, then the text from the "Header" intent
 * extra followed by a note that a crash report is sent automatically, and a button that closes the
 * screen.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using static MiviNor.CommonMobile.Logger;
using MiviNor.UI.Droid.Infrastructure;
using System;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid
{
	[Activity(Label = "Exception Activity", Theme = "@android:style/Theme.Holo.Light.NoActionBar", Name = "mivinor.ui.droid.ExceptionActivity")]
	public class ExceptionActivity : BaseActivity
	{
		/// <summary>
		/// The Xamarin runtime uses this constructor when it wraps an existing Java instance of
		/// this activity.
		/// </summary>
		protected ExceptionActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public ExceptionActivity()
		{
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Exception);

			FindViewById<TextView>(Resource.Id.title).Text = MiviNor.Common.ClientLocalizableResources.Resource.ExceptionTitle;
			var textView = FindViewById<TextView>(Resource.Id.exceptionDetails);
			// If the extra is missing this is null, and the concatenation below treats null as
			// empty, so only the notice is shown.
			var header = Intent.GetStringExtra("Header");
			Log.Debug("exception to extra : {0}", header);
			textView.Text = header + "\n\n" + MiviNor.Common.ClientLocalizableResources.Resource.CrashReportSentAutomatically;
			FindViewById<Button>(Resource.Id.closeMiviNor).Click += delegate
			{
				Finish();
			};
		}

		public override void OnBackPressed()
		{
			base.OnBackPressed();

			Finish();
		}
	}
}
