/*
 * Exception whose StackTrace returns a string given by the caller instead of the runtime's own
 * trace.
 */
using System;

namespace MiviNor.Client.Services
{
    public class ServiceException : Exception
    {
        private string _stackTrace;

        public Exception InternalException;

        public override string StackTrace
        {
            get { return _stackTrace; }
        }

        public ServiceException(string Message, string StackTrace, Exception innerException)
            : base(Message, innerException)
        {
            _stackTrace = StackTrace;
        }

        public ServiceException(string message, string stackTrace, Exception innerException, Exception internalException)
            : base(message, internalException)
        {
            // The same object was passed to the base, so InnerException returns it too.
            InternalException = internalException;
            _stackTrace = stackTrace;
        }
    }
}
