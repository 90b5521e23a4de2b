using System.Windows.Input;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// One saved e-mail contact of the current user. DeleteCommand is left to the list that shows
    /// the row.
    /// </summary>
    public class UserContactViewModel : NotifyObject
    {
        public UserContactViewModel(long contactId, string emailAddress)
        {
            ContactId = contactId;
            EmailAddress = emailAddress;
        }

        public long ContactId { get; }

        public string EmailAddress { get; }

        public ICommand DeleteCommand { get; set; }
    }
}
