using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using MiviNor.Enumerations.Constants;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Shows the WaterMarkText as faint italic text over a combo box while its text is empty.
    /// </summary>
    public class ComboboxWaterMarkProvider
    {
        /// <summary>
        /// Represents the WaterMarkText dependency property.
        /// </summary>
        public static readonly DependencyProperty WaterMarkTextProperty =
            DependencyProperty.RegisterAttached("WaterMarkText", typeof(string), typeof(ComboboxWaterMarkProvider), new FrameworkPropertyMetadata(OnWaterMarkTextCallback));

        /// <summary>
        /// Gets the WaterMarkText dependency property.
        /// </summary>
        /// <param name="obj">Object to be checked.</param>
        /// <returns>Returns WaterMarkText dependency property.</returns>
        public static string GetWaterMarkText(DependencyObject obj)
        {
            return (string)obj.GetValue(WaterMarkTextProperty);
        }

        /// <summary>
        /// Sets the WaterMarkText dependency property.
        /// </summary>
        /// <param name="obj">Object to be assigned the property with.</param>
        /// <param name="value">Value to be assigned.</param>
        public static void SetWaterMarkText(DependencyObject obj, string value)
        {
            obj.SetValue(WaterMarkTextProperty, value);
        }

        /// <summary>
        /// Called when the value for the dependency property changes.
        /// </summary>
        /// <param name="d">Source.</param>
        /// <param name="e">Arguments.</param>
        private static void OnWaterMarkTextCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            if (comboBox != null)
            {
                // The watermark text is stored in Tag and read back from there by AddAdorner. Any
                // other use of Tag on this combo box conflicts with it.
                comboBox.Tag = (e.NewValue ?? string.Empty).ToString();
                comboBox.Loaded += ComboboxLoaded;
                comboBox.Unloaded += CombboxUnloaded;
            }
        }

        /// <summary>
        /// This method will be called when the Unloaded event of the combobox occures.
        /// It will clean all the sign that the Adorner was called.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private static void CombboxUnloaded(object sender, RoutedEventArgs e)
        {
            //Clean all the sign of the combobox closed.
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.DropDownClosed -= ComboBoxDropDownClosed;
                // RemoveHandler works with a new delegate here because delegates to the same
                // static method compare equal.
                comboBox.RemoveHandler(Binding.TargetUpdatedEvent, new RoutedEventHandler(TargetUpdatedEventHandler));
            }
            // DisconnectAdorner handles a null combo box itself.
            DisconnectAdorner(comboBox);
        }

        /// <summary>
        /// This method will be called when the Loaded event of the combobox occures.
        /// It will add the watermark to the combobox if the value for it not exist.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private static void ComboboxLoaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                // TargetUpdated is raised only for bindings that set NotifyOnTargetUpdated to
                // true.
                comboBox.AddHandler(Binding.TargetUpdatedEvent, new RoutedEventHandler(TargetUpdatedEventHandler));

                comboBox.DropDownClosed += ComboBoxDropDownClosed;
                // The watermark is shown when either the text is empty or nothing is selected.
                if (string.IsNullOrEmpty(comboBox.Text) || comboBox.SelectedItem == null)
                {
                    AddAdorner(comboBox);
                }
            }
        }

        /// <summary>
        /// This method cleans the Adorner in case the source of the ComboBox is updated.
        /// It can happen when the toolitem is used by the user to create a new component number and then user sees the toolitem combobox updated.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private static void TargetUpdatedEventHandler(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            // When the refreshed source has no items, the old watermark is removed before a new
            // one is added, so two are never stacked. With items present nothing changes.
            if (comboBox != null && comboBox.Items != null && comboBox.Items.Count == 0)
            {
                DisconnectAdorner(comboBox);
                AddAdorner(comboBox);
            }    
        }
       
        /// <summary>
        /// This method will handle the adding and removing the Adorner.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private static void ComboBoxDropDownClosed(object sender, System.EventArgs e)
        {
            var comboBox = sender as ComboBox;

            if (comboBox == null)
            {
                return;
            }

            // Removing always and re-adding only on empty text leaves at most one watermark after
            // a drop-down closes.
            DisconnectAdorner(comboBox);

            //Add the adorner if and only if the text value is not valid (the dropdown is closed but the value is empty).
            if (string.IsNullOrEmpty(comboBox.Text))
            {
                AddAdorner(comboBox);
            }
        }

        /// <summary>
        /// This method will create the Adorner for the ComboBox which is not null and added to AdornerLayer.
        /// </summary>
        /// <param name="comboBox">The ComboBox to which the Adorner is related.</param>
        private static void AddAdorner(ComboBox comboBox)
        {
            var waterMarkText = new TextBlock();
            waterMarkText.HorizontalAlignment = HorizontalAlignment.Left;
            waterMarkText.VerticalAlignment = VerticalAlignment.Center;
            waterMarkText.Opacity = 0.4;
            waterMarkText.FontStyle = FontStyles.Italic;
            waterMarkText.Margin = new Thickness(10, 0, 0, 0);
            waterMarkText.Text = comboBox.Tag.ToString();

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(comboBox);

            // The watermark is not hit-test visible, so clicks on it reach the combo box
            // underneath.
            var adorner = new ExtendedAdorner(waterMarkText, comboBox, AdornerPlacement.Left, AdornerPlacement.Left, 0, 0)
            {
                IsHitTestVisible = false
            };

            // Without an adorner layer the watermark is built but never shown.
            if (adornerLayer != null)
            {
                adornerLayer.Add(adorner);
            }
        }

        /// <summary>
        /// This method will clean all the Adorners for the ComboBox.
        /// </summary>
        /// <param name="comboBox">The ComboBox to clean the Adorners.</param>
        private static void DisconnectAdorner(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            //Remove all of the adorner that previously added to the combobox.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(comboBox);

            if (adornerLayer != null)
            {
                // Every adorner on the combo box is removed, including any not added by this
                // class. GetAdorners returns null when there are none.
                Adorner[] adorners = adornerLayer.GetAdorners(comboBox);

                if (adorners != null)
                {
                    foreach (var a in adorners)
                    {
                        adornerLayer.Remove(a);
                    }
                }
            }
        }
    }
}
