/*
 * Adapts the asynchronous message box service to the WPF-style IMessageBox interface. Each call
 * shows the box through TaskHelper on the UI thread and converts the service's result enum to the
 * WPF one. The blocking overloads wait for the user's answer, so they throw when called on the UI
 * thread.
 */
using MiviNor.Client.Infrastructure.View;
using System;
using System.Threading.Tasks;
using MiviNor.Common.Core;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.Controllers;
using System.Windows;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.View_Models.Message;

namespace MiviNor.CommonMobile.Interfaces
{
    public class DalMessageBoxImplementation : MiviNor.Client.Infrastructure.View.IMessageBox
    {
        private readonly IMessageBox _messageBox;

        public DalMessageBoxImplementation(IMessageBox messageBox)
        {
            _messageBox = messageBox;
        }

        /// <summary>
        /// The button the user presses is not observed, and None is always returned.
        /// </summary>
        public System.Windows.MessageBoxResult Show(string message)
        {
            TaskHelper.InvokeOnUIThread(() => _messageBox.ShowMessageBox("", message, System.Windows.MessageBoxButton.OK));
            return System.Windows.MessageBoxResult.None;
        }

        public System.Windows.MessageBoxResult Show(string message, string caption)
        {
            TaskHelper.InvokeOnUIThread(() => _messageBox.ShowMessageBox(caption, message, System.Windows.MessageBoxButton.OK));
            return System.Windows.MessageBoxResult.None;
        }

        public async Task<System.Windows.MessageBoxResult> Show(string message, string caption, System.Windows.MessageBoxButton dialogButton)
        {
            // The task is captured inside the UI-thread callback. The await below needs
            // InvokeOnUIThread to have run that callback before returning, since otherwise
            // messageBoxTask would still be null.
            Task<MessageBoxResult> messageBoxTask = null;
            TaskHelper.InvokeOnUIThread(() => { messageBoxTask = _messageBox.ShowMessageBox(caption, message, dialogButton); });
            MessageBoxResult result = await messageBoxTask;
            return ConvertResult(result);
        }
        /// <summary>
        /// Maps the four named results across by name; any other value becomes None.
        /// </summary>
        private System.Windows.MessageBoxResult ConvertResult(MessageBoxResult result)
        {
            if (result == MessageBoxResult.Yes) return System.Windows.MessageBoxResult.Yes;
            if (result == MessageBoxResult.No) return System.Windows.MessageBoxResult.No;
            if (result == MessageBoxResult.OK) return System.Windows.MessageBoxResult.OK;
            if (result == MessageBoxResult.Cancel) return System.Windows.MessageBoxResult.Cancel;
            return System.Windows.MessageBoxResult.None;
        }

        public System.Windows.MessageBoxResult Show(string message, string caption, System.Windows.MessageBoxButton dialogButton, System.Windows.MessageBoxImage dialogImage)
        {

            // Refuses to block on the UI thread, logging the error before throwing.
            if (ApplicationObjectsProvider.Instance.Get<IDispatcherContext>().CheckAccess())
            {
                Logger.Log.Error("Method IMessageBox.Show must be invoked from non UI thread!");
                throw new Exception("Method IMessageBox.Show must be invoked from non UI thread!");
            }


            // Blocks the calling thread until the user answers.
            return Show(message, caption, dialogButton).Result;
        }

        public System.Windows.MessageBoxResult Show(string message, string caption, string checkBoxCaption, System.Windows.MessageBoxButton dialogButton, System.Windows.MessageBoxImage dialogImage, out bool isCheckBoxChecked)
        {
            // isBusy is true on the UI thread, which makes this overload throw without logging.
            bool isBusy = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>().CheckAccess();
            if (isBusy)
                throw new Exception("Method IMessageBox.Show must be invoked from non UI thread!");

            isCheckBoxChecked = false;
            Task<MessageBoxResultExtended> task = null;

            // Passes false as the initial checkbox state; the state the user chose comes back in
            // the result.
            TaskHelper.InvokeOnUIThread(() => { task = _messageBox.ShowWithCheckbox(message, caption, checkBoxCaption, dialogButton, dialogImage, false); });
            var result = task.Result;
            isCheckBoxChecked = result.CheckboxChecked;

            return ConvertResult(result.Result);
        }
        
    }

    /// <summary>
    /// Pairs a button result with the checkbox state returned by ShowWithCheckbox.
    /// </summary>
    public class MessageBoxResultExtended
    {
        public MessageBoxResult Result { get; set; }
        public bool CheckboxChecked { get; set; }
    }
}
