/*
 * Email message contract with To, Cc and Bcc lists, a subject, a body and attachments. It carries
 * its own IEmailManager and a parameterless Send.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace MiviNor.Interface.Email
{
    public interface IEmailMessage
    {
        string ToAddress { get; }
        List<string> ToAddresses { get; }
        List<string> CcAddresses { get; }
        List<string> BccAddresses { get; }
        bool SendSeparateEmails { get; }
        string Subject { get; }
        string Body { get; }
        List<string> Attachments { get; }
        /// <summary>
        /// Holds System.Net.Mail Attachment objects, kept apart from the Attachments string list.
        /// </summary>
        List<Attachment> RawAttachments { get; }
        IEmailManager EmailManager { get; }
        bool IsBodyHtml { get; }
        void Send();
        List<string> VerifyContent();
    }
}
