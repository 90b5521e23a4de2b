/*
 * Immutable pair of a message type and its text, set once in the constructor.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    using Enumerations.Constants;

    public class ResultMessageViewModel
    {
        public AppMessageType MessageType { get; private set; }
        public string Message { get; private set; }

        public ResultMessageViewModel(AppMessageType messageType, string message)
        {
            MessageType = messageType;
            Message = message;
        }
    }
}
