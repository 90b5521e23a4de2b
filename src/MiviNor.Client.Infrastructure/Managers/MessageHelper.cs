/*
 * Static wrappers that show modal notifications and message boxes to the user. Notifications go
 * straight to NotificationWindowViewModel; confirmations and warnings resolve an IMessageBox from
 * the CompositionContainer held by ApplicationObjectsProvider.Instance on each call and turn the
 * pressed button into a bool.
 */
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.Core;
using MiviNor.Interface;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Managers
{
    public static class MessageHelper
    {
        /// <summary>
        /// shutdownOnContinue is handed on to the notification window unchanged; its effect is
        /// decided there.
        /// </summary>
        public static void ShowNotification(string title, string message, bool shutdownOnContinue = false)
        {
            NotificationWindowViewModel.ShowModal(title, message, shutdownOnContinue);
        }

        public static void ShowNotification(string title, string message, ImageSource titleBarIcon, bool shutdownOnContinue = false)
        {
            NotificationWindowViewModel.ShowModal(title, message, titleBarIcon, shutdownOnContinue);
        }

        /// <summary>
        /// Shows a message which contains text with hyperlinks
        /// </summary>
        /// <param name="title">Title of the window</param>
        /// <param name="titleBarIcon">Icon for the title of the window</param>
        /// <param name="textFormats">Chain of text formats contain strings and hyperlinks </param>
        public static void ShowHyperlinkMessage(string title, ImageSource titleBarIcon, List<ITextFormat> textFormats)
        {
            // Always passes false as the final flag; callers of this wrapper cannot set it.
            NotificationWindowViewModel.ShowHyperlinkWindow(title, titleBarIcon, textFormats, false);
        }

        public static bool ConfirmUserRequest(string message, string caption)
        {
            // The container must export an IMessageBox; MEF's GetExportedValue throws otherwise.
            var compositionContainer = ApplicationObjectsProvider.Instance.Get<CompositionContainer>();
            var messageBox = compositionContainer.GetExportedValue<IMessageBox>();
            // Returns true only for Yes; any other result yields false.
            return messageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes;
        }

        public static bool ConfirmUserRequestWithCheckBox(string requestTitle, string requestMessage, string checkBoxCaption, out bool isCheckBoxChecked)
        {
            var compositionContainer = ApplicationObjectsProvider.Instance.Get<CompositionContainer>();
            var messageBox = compositionContainer.GetExportedValue<IMessageBox>();
            // isCheckBoxChecked is set by the message box whatever button is pressed, while the
            // return value is true only for Yes.
            return messageBox.Show(requestMessage, requestTitle, checkBoxCaption, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, out isCheckBoxChecked) == MessageBoxResult.Yes;
        }

        public static bool ShowWarning(string message, string caption)
        {
            var compositionContainer = ApplicationObjectsProvider.Instance.Get<CompositionContainer>();
            var messageBox = compositionContainer.GetExportedValue<IMessageBox>();
            // True only when the box reports OK; any other result gives false.
            return messageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning) == MessageBoxResult.OK;
        }
    }
}
