/*
 * AfterTextChanged handler for EditText fields. When the device number format uses a decimal
 * separator other than '.', it swaps typed dots for that separator, so "3.5" becomes "3,5" with a
 * comma.
 */
using System;
using Android.Text	;
using Android.Widget;
using Java.Text;
using Java.Lang;
using NumberFormat = Java.Text.NumberFormat;

namespace MiviNor.UI.Droid.Infrastructure
{
    public class EditViewDecimalHelper
    {
        public static void AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
			var te = (EditText)sender;
			// Detached while the text is rewritten, because assigning Text would raise this event
			// again, and reattached at the end.
			te.AfterTextChanged -= AfterTextChanged;

            Char decimalSeparator = '.';
            if (NumberFormat.Instance is DecimalFormat)
            {
                decimalSeparator = ((DecimalFormat) NumberFormat.Instance).DecimalFormatSymbols.DecimalSeparator;
            }

            if (decimalSeparator != '.')
            {
                var editable = e.Editable;
                if (editable != null)
                {
                    try
                    {
                        double num;
                        var text = editable.ToString().Replace('.', decimalSeparator);
                        // Text and cursor change only if the converted string parses as a double;
                        // otherwise the input stays as typed.
                        if (double.TryParse(text, out num))
                        {
                            te.Text = text;
                            te.SetSelection(editable.Length());
                        }
                    }
                    catch
                    {
                    }
                }
            }
            te.AfterTextChanged += AfterTextChanged;
        }
    }
}
