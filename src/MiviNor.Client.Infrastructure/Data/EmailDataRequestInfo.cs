/*
 * Holds the recipients and message of one e-mail request. Both are set once in the constructor and
 * have no setters, but the list is kept by reference, so the caller's later changes to it show
 * through.
 */
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Implements the <see cref="IEmailDataRequestInfo"/>.
    /// </summary>
    public class EmailDataRequestInfo : IEmailDataRequestInfo
    {
        public EmailDataRequestInfo(List<string> emailAddressesList, string emailMessage)
        {
            EmailAddressesList = emailAddressesList;
            EmailMessage = emailMessage;
        }

        public List<string> EmailAddressesList { get; }
        public string EmailMessage { get; }
    }
}
