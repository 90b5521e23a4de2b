/*
 * Forwards each reported exception, unchanged, to the handler delegate given to the constructor.
 */
using System;
using MiviNor.Common.Core.Helpers;

namespace MiviNor.CommonMobile
{
    public class ExceptionReporter : IExceptionReporter
    {
        private readonly Action<Exception> _exceptionHandler;

        public ExceptionReporter(Action<Exception> exceptionHandler)
        {
            _exceptionHandler = exceptionHandler;
        }

        public void ReportException(Exception ex)
        {
            // The handler is stored unchecked, so a null handler only fails here, on the first
            // report.
            _exceptionHandler.Invoke(ex);
        }
    }
}
