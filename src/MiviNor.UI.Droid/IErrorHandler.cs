/*
 * Contract for reporting an exception, with or without a given Android activity.
 */
using System;
using Android.App;

namespace MiviNor.UI.Droid
{
    public interface IErrorHandler
    {
        void ShowException(Activity context, Exception ex);
        void ShowException(Exception ex);
    }
}
