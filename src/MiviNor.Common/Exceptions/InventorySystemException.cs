using MiviNor.Enumerations.Constants;
using System;
using System.Text;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// The base inventory exception for all vendors to use.
    /// On the client side, this will be deserialized if not created on the client.
    /// </summary>
    [Serializable]
    public class InventorySystemException : BaseException, IServerExceptionReason
    {
        /// <summary>
        /// Reason names are sent as strings through GetReasonValue, so renaming a member changes
        /// what clients see.
        /// </summary>
        public enum Reason
        {
            Unknown = 0,
            DisabledOnTheServer = 1,
            ProviderError = 2,
            LoginFailed = 3,
            Timeout = 4,
            Internal = 5,
            ProviderUnavailable = 6
        }

        public Reason ServerReason { get; private set; }

        /// <summary>
        /// The inner exception is required here, unlike in MiviNorECommerceException; pass null
        /// explicitly when there is none.
        /// </summary>
        public InventorySystemException(string message, Reason reason, Exception inner)
            : base(message, inner)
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
        /// Puts the message, reason and inner message first, then the full base text, so the
        /// message appears twice.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("InventorySystemException: {0}\n", Message);
            sb.AppendFormat("Reason: {0}\n", ServerReason);

            if (InnerException != null)
            {
                sb.AppendFormat("Inner: {0}\n", InnerException.Message);
            }

            sb.Append(base.ToString());
            return sb.ToString();
        }
    }
}
