/*
 * Holds a message shown in place of page content and maps its MessageBoxImage symbol to a static
 * image. Support contact details come from the application configuration, and only when a support
 * type other than None is requested. The website and live chat flags follow from whether those
 * addresses are present, so the view can hide an action that has no address.
 */
using System.Windows;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// A message shown in place of a page's content, with the symbol of its kind and the support
    /// link to offer with it.
    /// </summary>
    public class NotificationMessageViewModel : View.ViewModelBase
    {
        /// <summary>Which support link goes with the message.</summary>
        public enum SupportTypeToShow
        {
            None,
            PublisherCatalog
        }

        private ImageSource _image;

        public NotificationMessageViewModel(string message, MessageBoxImage symbol = MessageBoxImage.Information, SupportTypeToShow supportType = SupportTypeToShow.None)
        {
            Message = message;
            Symbol = symbol;
            SupportType = supportType;
            // Only Error, Warning and Information set an image. Asterisk has the same enum value
            // as Information and shows the information image. Question or None leave Image null.
            switch (symbol)
            {
                case MessageBoxImage.Error:
                    _image = StaticImageResource.Error;
                    break;
                case MessageBoxImage.Warning:
                    _image = StaticImageResource.Warning;
                    break;
                case MessageBoxImage.Information:
                    _image = StaticImageResource.Information;
                    break;
            }
        }

        public string Message { get; set; }

        public MessageBoxImage Symbol { get; }

        public SupportTypeToShow SupportType { get; }

        /// <summary>The application's support contacts; none when the message offers no support link.</summary>
        private IClientAppIdentity SupportIdentity => SupportType == SupportTypeToShow.None ? null : ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>()?.AppIdentity;

        /// <summary>
        /// These properties evaluate SupportIdentity again on each read, so they reflect the
        /// configuration when the view binds, not when the message was built.
        /// </summary>
        public string SupportEmailAddress => SupportIdentity?.SupportEmailAddress;

        public string SupportWebsite => SupportIdentity?.SupportWebsiteAddress;

        public bool ShowWebsiteAction => !SupportWebsite.IsNullOrEmpty();

        public string LiveChatUrl => SupportIdentity?.LiveChatUrl;

        public bool IsLiveChatAvailable => !LiveChatUrl.IsNullOrEmpty();

        public string LiveChatText => Resource.ChatWithLiveAgent;

        public ImageSource Image
        {
            get { return _image; }
            // Unlike the constructor, which writes the field directly, the setter raises a change
            // notification so a bound view updates.
            set { SetProperty(ref _image, value, nameof(Image)); }
        }
    }
}
