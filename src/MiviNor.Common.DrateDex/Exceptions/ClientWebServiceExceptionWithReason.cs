/*
 * Client web service exception that carries a fixed Reason. Through IServerExceptionReason the
 * reason can be copied into ExceptionInformation and read by CanRetry. It never supplies details.
 */
using System;
using MiviNor.Common.Core.Exceptions;

namespace MiviNor.Common.DrateDex.Exceptions {
    public class ClientWebServiceExceptionWithReason : ClientWebServiceException, IServerExceptionReason {
        /// <summary>
        /// Reasons for the exception.
        /// </summary>
        public enum Reason { None, NoRetry }

        private readonly Reason _reason;

        public ClientWebServiceExceptionWithReason(Reason reason, string message, Exception serverFaultOpt = null, string baseUriForErrorMessage = null) : base(message, serverFaultOpt, baseUriForErrorMessage) {
            _reason = reason;
        }

        //IServerExceptionReason implementation
        public string GetReasonEnumType() {
            // The enum is nested, so this gives the full type name with "+" before "Reason".
            return typeof(Reason).ToString();
        }

        public string GetReasonValue() {
            return _reason.ToString();
        }

        public string GetReasonDetails() {
            return null;
        }
    }
}
