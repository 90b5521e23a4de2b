/*
 * Sends email messages through an SMTP server and reports whether that server is reachable.
 */
namespace MiviNor.Interface.Email
{
    public interface IEmailManager
    {
        string ServerAddress { get; }
        int ServerPort { get; }
        string FromAddress { get; }
        void Send(IEmailMessage emailMessage);
        bool IsSmtpOnline(out string errorMessage);
    }
}
