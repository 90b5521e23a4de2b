using MiviNor.Interface;
using System;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// Client-side exception that carries a retry reason, which ExceptionInformation copies into
    /// the fault it sends.
    /// </summary>
    public class ClientWebServiceExceptionWithReason : ClientWebServiceException, IServerExceptionReason
    {
        /// <summary>
        /// CanRetry compares the name NoRetry as text with the fault reason, so renaming a member
        /// changes retry behaviour.
        /// </summary>
        public enum Reason
        {
            None = 0,
            //Do not retry under any condition. Set to this reason on a non-transient error according to the provider implementation. 
            NoRetry = 1
        }
        private readonly Reason _reason;

        public ClientWebServiceExceptionWithReason(Reason reason, string message, Exception serverFaultOpt = null, string baseUriForErrorMessage = null)
            : base(message, serverFaultOpt, baseUriForErrorMessage)
        {
            _reason = reason;
        }

        public string GetReasonEnumType()
        {
            return typeof(Reason).ToString();
        }
        public string GetReasonValue()
        {
            return _reason.ToString();
        }
    }
}
