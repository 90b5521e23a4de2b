/*
 * Serializable snapshot of one exception that goes into a fault's information list. It records the
 * short type name, the message, the stack trace and the end-user text. The argument name is filled
 * in only for ArgumentException. Reason values are filled in only when the exception implements
 * IServerExceptionReason. The parser and CanRetry find entries by comparing ExceptionType with
 * typeof(X).Name.
 */
using System.Runtime.Serialization;
using MiviNor.Interface;
using MiviNor.Common.Core.Exceptions;
using System;

namespace MiviNor.Common.DrateDex.Exceptions {
    [DataContract(Namespace = "MiviNor.Common.DrateDex.Exceptions")]
    public class ExceptionInformation : IExceptionInformation {
        [DataMember]
        public string EndUserMessage { get; set; }

        [DataMember]
        public string ArgumentName { get; set; }

        [DataMember]
        public string ExceptionType { get; set; }

        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public string ExceptionStackTrace { get; set; }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string ReasonDetails { get; set; }

        public ExceptionInformation(Exception exception, string endUserMessage) {
            EndUserMessage = endUserMessage;
            var argumentException = exception as ArgumentException;
            if (argumentException != null) {
                ArgumentName = argumentException.ParamName;
            }
            // Name gives the class name without its namespace, so two exception classes with the
            // same name in different namespaces look the same in the list.
            ExceptionType = exception.GetType().Name;
            ExceptionMessage = exception.Message;
            ExceptionStackTrace = exception.StackTrace;
            var exceptionreason = exception as IServerExceptionReason;
            if(exceptionreason != null) {
                Reason = exceptionreason.GetReasonValue();
                ReasonDetails = exceptionreason.GetReasonDetails();
            }
        }
    }
}
