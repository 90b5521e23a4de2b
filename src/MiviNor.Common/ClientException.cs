/*
 * Builds an exception from a message and an optional end-user message, tagging it with the
 * user-input-error log message type.
 */
using MiviNor.Common.Exceptions;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common {
	public class ClientException : BaseException
	{
        public ClientException(string message, string optEndUserMessage = null) : base(message, optEndUserMessage, LogMessageType.USER_INPUT_ERROR) { }
    }
}
