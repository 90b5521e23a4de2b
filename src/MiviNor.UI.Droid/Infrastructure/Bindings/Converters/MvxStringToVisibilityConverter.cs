/*
 * One-way binding converter that shows a view when its bound string has content and removes it
 * from layout otherwise.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class MvxStringToVisibilityConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and "" both give Gone; a string of only spaces still counts as content and
            // gives Visible.
            return (string.IsNullOrEmpty(value)== false) //True means not null or empty
                ? ViewStates.Visible 
                : ViewStates.Gone;
        }

        protected override string ConvertBack(ViewStates value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Cannot convert from ViewStates to string");
        }
    }
}
