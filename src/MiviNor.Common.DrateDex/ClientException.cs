/*
 * Exception for errors caused by the user: it forwards the message and the optional end-user
 * message to BaseException, tagged with LogMessageType.UserError.
 */
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.DrateDex
{
    public class ClientException : BaseException
    {
        public ClientException(string message, string optEndUserMessage = null) : base(message, optEndUserMessage, null, LogMessageType.UserError)
        {
        }
    }
}
