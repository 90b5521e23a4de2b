/*
 * A support-library dialog fragment that holds a start date and a date-set event handler, both
 * supplied at construction and kept in readonly fields.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    class DatePickerDialogFragment : Android.Support.V4.App.DialogFragment
    {
        private readonly DateTime _startDate;
        private readonly EventHandler<DatePickerDialog.DateSetEventArgs> _callback;

        public DatePickerDialogFragment(DateTime startDate, EventHandler<DatePickerDialog.DateSetEventArgs> callback)
        {
            _startDate = startDate;
            _callback = callback;
        }
    }
}
