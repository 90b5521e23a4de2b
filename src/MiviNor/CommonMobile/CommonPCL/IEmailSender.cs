namespace MiviNor.Mobile.CommonPCL.Interfaces
{
    /// <summary>
    /// Starts an e-mail with the platform's mail application.
    /// </summary>
    public interface IEmailSender
    {
        void SendEmail(string address, string topic, string text);
    }
}
