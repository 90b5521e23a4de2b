/*
 * Groups the outcome of a send into separate lists: successful sends, send errors, users not found
 * by email, and email addresses to add to the contact list. Each list sits behind a get-only
 * property.
 */
using System.Collections.Generic;

using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface ISendOperationResults
    {
        List<RequestResultMessageViewModel> SuccessfulSendList { get; }
        List<RequestResultMessageViewModel> SendErrorList { get; }
        List<UserNotFoundInfoViewModel> UserNotFoundEmailList { get; }
        List<string> EmailAddressesToAddToContactList { get; }
    }
}
