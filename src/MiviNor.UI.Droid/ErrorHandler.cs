/*
 * Reports an exception to the user in one of two ways. The first shows an alert on the given
 * activity, and that alert's Details button opens a second dialog with the full exception text.
 * The second starts ExceptionActivity from the application's current activity and passes it that
 * text as an extra.
 */
using Android.App;
using Android.Content;
using System;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.UI;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid
{
    public class ErrorHandler : IErrorHandler
    {
        public void ShowException(Activity context, System.Exception exception)
        {
            // Android dialogs must be built on the UI thread, so the alert is posted there, which
            // lets callers report from background threads.
            context.RunOnUiThread(() =>
            {
               Log.Error("Showing exception alert");
                new AlertDialog.Builder(context)
                .SetTitle(Resource.ExceptionTitle)
                .SetMessage(string.Format(Resource.ExceptionMessage, exception.Message) + "\n\n" + Resource.CrashReportSentAutomatically)
                .SetPositiveButton(Resource.Continue, (s, args) =>
                {
                })
                .SetNegativeButton(Resource.Details, (s, args) =>
                {
                    // Opens only after the first alert is dismissed through Details, showing
                    // ToString(), which includes the exception type and stack trace.
                    ShowExceptionDetails(context, exception);
                })
                .Create()
                .Show();
            });
        }


        private void ShowExceptionDetails(Context context, System.Exception exception)
        {
            new AlertDialog.Builder(context)
                 .SetTitle(Resource.Details)
                 .SetMessage(exception.ToString())
                 .SetPositiveButton(Resource.OK, (s, args) =>
                {
                })
                .Create()
                .Show();
        }

        public void ShowException(System.Exception ex)
        {
            // The application's current activity serves both as the intent's context and to start
            // it, so this overload needs no activity argument.
            var intent = new Intent(MainApplication.Instance.Activity, typeof(ExceptionActivity));
            string header = ex.ToString();
            Log.Debug("exception to extra : {0}", header);

            intent.PutExtra("Header", header);
            MainApplication.Instance.Activity.StartActivity(intent);
        }
    }
}
