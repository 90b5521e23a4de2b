using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Activity area page telling of a failed login or connection. It also offers a software
    /// update when one is available.
    /// </summary>
    public class NotificationViewModel : NotifyObject
    {
        private bool _isError;
        private string _message;

        public NotificationViewModel()
        {
            SoftwareAvailabilityViewModel = new SoftwareUpdateAvailabilityViewModel();
        }

        public bool IsError
        {
            get { return _isError; }
            set { SetProperty(ref _isError, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public SoftwareUpdateAvailabilityViewModel SoftwareAvailabilityViewModel { get; }

        public void NotifyUpdateStatusInfoRetrieved()
        {
            SoftwareAvailabilityViewModel.UpdateSoftwareAvailabilityStatus();
        }
    }
}
