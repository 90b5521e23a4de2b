using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// What the user typed in a send-by-e-mail dialog: the recipients and the message.
    /// </summary>
    public interface IEmailDataRequestInfo
    {
        List<string> EmailAddressesList { get; }
        string EmailMessage { get; }
    }
}
