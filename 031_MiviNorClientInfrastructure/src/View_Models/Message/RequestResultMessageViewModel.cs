using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.View_Models.Message
{
    /// <summary>One line of a result list: its kind and text, with any lines under it.</summary>
    public class RequestResultMessageViewModel : KeyValueModel
    {
        public RequestResultMessageViewModel(RequestResultMessageType messageType, string message)
        {
            MessageResult = messageType;
            Message = message;
            Children = new ObservableCollection<RequestResultMessageViewModel>();
        }

        public RequestResultMessageType MessageResult { get; }

        public string Message { get; }

        public ObservableCollection<RequestResultMessageViewModel> Children { get; }
    }
}
