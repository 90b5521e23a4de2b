/*
 * Holds the data for an email invitation: the recipient addresses, the message text and a private
 * label. All three are fixed by the constructor.
 */
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class InviteUserRequest : IInviteUserRequest
    {
        public IEnumerable<string> EmailRecipientList { get; private set; }
        public string EmailMessage { get; private set; }
        public ClientAppPrivateLabel PrivateLabel { get; private set; }

        public InviteUserRequest(IEnumerable<string> emailRecipientList, string message, ClientAppPrivateLabel privateLabel)
        {
            // The recipient sequence is stored as passed, with no null or empty check.
            EmailRecipientList = emailRecipientList;
            EmailMessage = message;
            PrivateLabel = privateLabel;
        }

    }
}
