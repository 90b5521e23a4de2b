/*
 * Flattens an exception into data-contract strings so it can cross the service boundary inside a
 * fault's exception list. The type is stored by its short name, which is what CanRetry and the
 * parser's FirstExceptionInformationOfType compare against.
 */
using MiviNor.Interface;
using System;
using System.Runtime.Serialization;

namespace MiviNor.Common.Exceptions
{
    [DataContract(Namespace = "MiviNor.Common.Exceptions")]
    public class ExceptionInformation : IExceptionInformation
    {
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

        public ExceptionInformation(Exception exception, string endUserMessage)
        {
            EndUserMessage = endUserMessage;
            var argEx = exception as ArgumentException;
            if (argEx != null)
            {
                // ArgumentName stays null for any exception that is not an ArgumentException.
                ArgumentName = argEx.ParamName;
            }
            ExceptionType = exception.GetType().Name;
            ExceptionMessage = exception.Message;
            ExceptionStackTrace = exception.StackTrace;

            var reasonException = exception as IServerExceptionReason;
            if(reasonException != null)
            {
                // Reason holds the enum member name as text, such as "DisabledOnTheServer" from
                // MiviNorECommerceException. It stays null for exceptions that carry no reason.
                Reason = reasonException.GetReasonValue();
            }
        }
    }
}
