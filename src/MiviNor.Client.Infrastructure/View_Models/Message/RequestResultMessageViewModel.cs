using System.Collections.ObjectModel;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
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

        /// <summary>The symbol of the line's kind: a check mark for success, an error sign for failure.</summary>
        public ImageSource Image
        {
            get
            {
                switch (MessageResult)
                {
                    case RequestResultMessageType.Success:
                    case RequestResultMessageType.Successful:
                    case RequestResultMessageType.OK:
                        return StaticImageResource.CheckMark;
                    case RequestResultMessageType.Failed:
                    case RequestResultMessageType.Error:
                        return StaticImageResource.Error;
                    default:
                        return StaticImageResource.Information;
                }
            }
        }

        public ObservableCollection<RequestResultMessageViewModel> Children { get; }
    }
}
