/*
 * Invitation request: email recipients, the message text, and the private label.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.User;

namespace MiviNor.Interface
{
    public interface IInviteUserRequest
    {
        IEnumerable<string> EmailRecipientList { get; }
        string EmailMessage { get; }
        ClientAppPrivateLabel PrivateLabel { get; }
    }
}
