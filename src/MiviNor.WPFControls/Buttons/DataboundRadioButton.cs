/*
 * Radio button that ignores clicks and base checking logic, so only its binding changes IsChecked.
 */
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.WPFControls.Buttons
{
    public class DataboundRadioButton : RadioButton
    {
        protected override void OnChecked(RoutedEventArgs e)
        {
            //no-op
        }

        protected override void OnToggle()
        {
          //no-op
        }
    }
}
