namespace MiviNor.Client.Infrastructure.View_Models.Message
{
    using System.Windows.Input;
    using Managers;

    /// <summary>
    /// An address the send went to that has no user; the view offers to invite it.
    /// </summary>
    public class UserNotFoundInfoViewModel : NotifyObject
    {
        private bool _isInvited;

        public UserNotFoundInfoViewModel(string emailAddress)
        {
            EmailAddress = emailAddress;
        }

        public string EmailAddress { get; }

        /// <summary>Sends the invitation to this address; set by the screen that shows the list.</summary>
        public ICommand InviteCommand { get; set; }

        public bool IsInvited
        {
            get { return _isInvited; }
            set { SetProperty(ref _isInvited, value, () => IsInvited); }
        }
    }
}
