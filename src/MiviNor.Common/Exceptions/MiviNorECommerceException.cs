/*
 * A server-side eCommerce error that carries a Reason, exposed through IServerExceptionReason as
 * text so that ExceptionInformation can send it inside a fault. CanRetry treats a
 * DisabledOnTheServer reason on this type as not retryable, matching on the member name.
 */
using MiviNor.Enumerations.Constants;
using System;
using System.Text;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// The base eCommerce exception for all vendors to use.
    /// On the client side, this will be deserialized if not created on the client.
    /// </summary>
    [Serializable]
    public class MiviNorECommerceException : BaseException, IServerExceptionReason
    {
        /// <summary>
        /// Values travel as member names, so renaming a member breaks matching on the client; for
        /// example, CanRetry compares against "DisabledOnTheServer".
        /// </summary>
        public enum Reason
        {
            Unknown = 0,
            DisabledOnTheServer = 1,
            ECommerceProviderError = 2,
            LoginFailed = 3,
            Timeout = 4,
            FailedToGetToken = 5,
            Internal = 6,
            NoSoldTosReturned = 7,
            ECommerceProviderUnavailable = 8,
            NoShipTosReturned = 9
        }

        public Reason ServerReason { get; private set; }

        public MiviNorECommerceException(string message, Reason reason, Exception innerEx = null)
            : base(message, innerEx)
        {
            ServerReason = reason;
        }
        public string GetReasonEnumType()
        {
            return typeof(Reason).ToString();
        }
        public string GetReasonValue()
        {
            return ServerReason.ToString();
        }

        /// <summary>
        /// Puts the message and reason ahead of the standard exception text, which includes the
        /// stack trace.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("ECommerceException: {0}\n", Message);
            sb.AppendFormat("Reason: {0}\n", ServerReason);

            sb.Append(base.ToString());
            return sb.ToString();
        }
    }
}
