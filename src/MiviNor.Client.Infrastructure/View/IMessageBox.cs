/*
 * Message box abstraction with overloads that range from a bare message up to a caption, buttons,
 * an image and a checkbox. Only the overload that takes buttons without an image returns a Task.
 * All the others return the result directly.
 */
using System.Threading.Tasks;
using System.Windows;

namespace MiviNor.Client.Infrastructure.View
{
    public interface IMessageBox
    {
        MessageBoxResult Show(string message);
        MessageBoxResult Show(string message, string caption);
        Task<MessageBoxResult> Show(string message, string caption, MessageBoxButton dialogButton);
        MessageBoxResult Show(string message, string caption, MessageBoxButton dialogButton, MessageBoxImage dialogImage);
        /// <summary>
        /// The clicked button is the return value, and the checkbox state comes back through the
        /// out parameter.
        /// </summary>
        MessageBoxResult Show(string message, string caption, string checkBoxCaption, MessageBoxButton dialogButton, MessageBoxImage dialogImage, out bool isCheckBoxChecked);
    }
}
