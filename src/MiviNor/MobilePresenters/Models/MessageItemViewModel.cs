using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Constants;
using System.Windows.Input;

namespace MiviNor.MobilePresenters.Models
{
    /// <summary>
    /// Class MessageItemViewModel.
    /// </summary>
    public class MessageItemViewModel
    {
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; private set; }
        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public string Icon { get; private set; }
        /// <summary>
        /// Gets a value indicating whether [show action].
        /// </summary>
        /// <value><c>true</c> if [show action]; otherwise, <c>false</c>.</value>
        public bool ShowAction => !string.IsNullOrEmpty(ActionTitle);
        /// <summary>
        /// Gets or sets the action title.
        /// </summary>
        /// <value>The action title.</value>
        public string ActionTitle { get; set; }
        /// <summary>
        /// Gets or sets the action command.
        /// </summary>
        /// <value>The action command.</value>
        public ICommand ActionCommand { get; set; }

        /// <summary>
        /// Creates a message item from a desktop result message.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>MessageItemViewModel.</returns>
        public static MessageItemViewModel FromDesktop(ResultMessageViewModel viewModel)
        {
            // Copies the text and maps the message type to an icon; action title and command stay
            // unset, so ShowAction is false.
            return new MessageItemViewModel(viewModel.Message, GetImage(viewModel.MessageType));
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <returns>System.String.</returns>
        private static string GetImage(AppMessageType messageType)
        {
            // Every type other than Warning shows the error icon, info messages included.
            return messageType == AppMessageType.Warning ? "/Icons/FromDesktop/messagewarning.png" : "/Icons/FromDesktop/error.png";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageItemViewModel"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="icon">The icon.</param>
        public MessageItemViewModel(string message, string icon)
        {
            Message = message;
            Icon = icon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageItemViewModel"/> class.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="message">The message.</param>
        public MessageItemViewModel(AppMessageType messageType, string message) : this(message, GetImage(messageType))
        {
        }
    }
}
