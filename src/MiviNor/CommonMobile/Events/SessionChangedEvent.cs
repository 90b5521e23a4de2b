using TinyMessenger;

namespace MiviNor.CommonMobile.Events
{
    /// <summary>
    /// Sent when a session has been opened or replaced (sign-in, impersonation); carries the new session id.
    /// </summary>
    public class SessionChangedEvent : TinyMessageBase
    {
        public SessionChangedEvent(object sender, string sessionId)
            : base(sender)
        {
            SessionId = sessionId;
        }

        public string SessionId { get; }
    }
}
