using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Managers;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// this class disables the special character in text box
    /// </summary>
    public class DisableSpecialCharacterHelper
    {
        #region Public Attached Property

        /// <summary>
        /// property to disable text box key binding.
        /// </summary>
        public static readonly DependencyProperty DisableSpecialCharacterProperty =
            DependencyProperty.RegisterAttached(name: "DisableSpecialCharacter", propertyType: typeof(bool),
                                                ownerType: typeof(DisableSpecialCharacterHelper),
                                                defaultMetadata: new FrameworkPropertyMetadata(
                                                    propertyChangedCallback:
                                                    new PropertyChangedCallback(
                                                        OnDisableSpecialCharacterCallBack)));

        /// <summary>
        /// gets the value of disable special character
        /// </summary>
        /// <param name="obj">reference object</param>
        /// <returns>bool value</returns>
        public static bool GetDisableSpecialCharacter(DependencyObject obj)
        {
            return (bool) obj.GetValue(dp: DisableSpecialCharacterProperty);
        }

        /// <summary>
        /// sets the value of disable special character
        /// </summary>
        /// <param name="obj">reference object</param>
        /// <param name="value">bool value</param>
        public static void SetDisableSpecialCharacter(DependencyObject obj, bool value)
        {
            obj.SetValue(dp: DisableSpecialCharacterProperty, value: value);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// call when value is changed for disabling special character
        /// </summary>
        /// <param name="d">dependency object</param>
        /// <param name="e">property change event args</param>
        private static void OnDisableSpecialCharacterCallBack(DependencyObject d,
                                                              DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox != null)
            {
                if ((bool) e.NewValue)
                {
                    textBox.PreviewTextInput += TextBoxOnPreviewTextInput;
                    // Typed text and pasted text pass through different paths, so both need a
                    // handler for the block to cover every input.
                    DataObject.AddPastingHandler(element: textBox, handler: PasteHandler);
                }
                else
                {
                    // Setting false removes both handlers; removing a handler that was never added
                    // does nothing.
                    textBox.PreviewTextInput -= TextBoxOnPreviewTextInput;
                    DataObject.RemovePastingHandler(element: textBox, handler: PasteHandler);
                }
            }
        }

        /// <summary>
        /// on preview text input check for disabled special character
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">text composition event</param>
        private static void TextBoxOnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (IsContainsSpecialChar(textToCheck: e.Text))
            {
                e.Handled = true;
                // Marking the input handled keeps the whole composition out of the text box, not
                // just the angle brackets.
                MessageHelper.ShowWarning(message: Resource.SpecialCharNotAllowed, caption: Resource.Warning);
            }
        }

        /// <summary>
        /// occurs when text is pasted into the text box
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">data object pasting args</param>
        private static void PasteHandler(object sender, DataObjectPastingEventArgs e)
        {
            var textBox = sender as TextBox;
            // Only string clipboard data is checked, so other data formats are pasted as they are.
            if (e.DataObject.GetDataPresent(format: typeof(string)) &&
                IsContainsSpecialChar(textToCheck: e.DataObject.GetData(format: typeof(string)) as string))
            {
                // Cancelling drops the whole paste, not just the angle brackets in it.
                e.CancelCommand();
                if (textBox != null)
                {
                    if (!textBox.Dispatcher.CheckAccess())
                    {
                        MessageHelper.ShowWarning(message: Resource.SpecialCharNotAllowed, caption: Resource.Warning);
                    }
                    else
                    {
                        // On the dispatcher thread the warning is queued so that it shows after
                        // the paste event finishes; off that thread it is shown straight away.
                        textBox.Dispatcher.BeginInvoke(method: new Action(()=> MessageHelper.ShowWarning(message: Resource.SpecialCharNotAllowed, caption: Resource.Warning)));
                    }
                }
            }
        }

        /// <summary>
        /// check whether the text contain special character or not
        /// </summary>
        /// <param name="textToCheck">text to check</param>
        /// <returns>true if contains else false</returns>
        private static bool IsContainsSpecialChar(string textToCheck)
        {
            // Only '<' and '>' count as special here; a null text throws at this call.
            if (textToCheck.Contains(value: "<") || textToCheck.Contains(value: ">"))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
