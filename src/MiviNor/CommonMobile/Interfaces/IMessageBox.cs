/*
 * Declares asynchronous message boxes: a titled text box that takes WPF buttons (OKCancel by
 * default) and returns its own result enum, a formatted-text variant that also takes a
 * caller-supplied TaskCompletionSource, a notification with a link, and a variant with a checkbox
 * that returns an extended result.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using MiviNor.Client.Infrastructure.View_Models.Message;
    using MiviNor.Interface;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Windows = System.Windows;

    /// <summary>
    /// This is its own enum, not System.Windows.MessageBoxResult, and it adds None as a fifth
    /// outcome.
    /// </summary>
    public enum MessageBoxResult
    {
        OK,
        Cancel,
        Yes,
        No,
        None
    }

    public interface IMessageBox
    {
        Task<MessageBoxResult> ShowMessageBox(string title, string text, Windows.MessageBoxButton dialogButton = Windows.MessageBoxButton.OKCancel);

        Task ShowMessageBox(string title, List<ITextFormat> formattedText, TaskCompletionSource<bool> closeHandle);

        Task ShowNotificationWithLink(NotificationWithLinkViewModel notificationWithLinkViewModel);

        Task<MessageBoxResultExtended> ShowWithCheckbox(string message, string caption, string checkBoxCaption, Windows.MessageBoxButton dialogButton, Windows.MessageBoxImage dialogImage, bool isCheckBoxChecked);
    }
}
