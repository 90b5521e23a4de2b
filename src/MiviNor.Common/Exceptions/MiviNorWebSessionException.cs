/*
 * A session error that records why the session failed and what the client should do next. The
 * client parser's FirstMiviNorWebSessionExceptionReason tries to parse the fault's reason text
 * into this Reason, ignoring case, so member names must match the text the server sends.
 */
using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.Common.Exceptions
{
    [Serializable]
    public class MiviNorWebSessionException : BaseException, IServerExceptionReason
    {
        public enum Reason
        {
            Undefined = 0,
            SessionEnded = 1,
            SessionExpired = 2,
            InvalidState = 3,
        }

        /// <summary>
        /// SuggestedAction is kept on the exception but is not exposed through
        /// IServerExceptionReason, so only Reason reaches ExceptionInformation.
        /// </summary>
        public enum SuggestedAction
        {
            Undefined = 0,
            BeginNewSession = 1,
            Logoff = 2
        }

        public Reason ServerReason { get; private set; }

        public SuggestedAction ServerSuggestedAction { get; private set; }

        public MiviNorWebSessionException(string message, Reason reason, SuggestedAction suggestedAction)
            : base(message)
        {
            ServerReason = reason;
            ServerSuggestedAction = suggestedAction;
        }
        public string GetReasonEnumType()
        {
            return typeof(Reason).ToString();
        }
        public string GetReasonValue()
        {
            return ServerReason.ToString();
        }
    }
}
