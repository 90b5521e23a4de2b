/*
 * Adds no members of its own. Both constructors forward straight to BaseException, the second also
 * passing an inner exception, and the log message type defaults to ERROR.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Exceptions
{
    public class MiviNorWebServiceException : BaseException
    {
        public MiviNorWebServiceException(
            string message,
            string optEndUsermessage = null,
            LogMessageType logMessageType = LogMessageType.ERROR
        )
            : base(message, optEndUsermessage, logMessageType)
        { }

        public MiviNorWebServiceException(
            string message, 
            System.Exception innerEx,
            string optEndUserMessage = null,
            LogMessageType logMessageType = LogMessageType.ERROR
        )
            : base(message, innerEx, optEndUserMessage, logMessageType)
        { }
    }
}
