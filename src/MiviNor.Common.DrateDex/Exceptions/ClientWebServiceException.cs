/*
 * Wraps a failure from a call to a web service component as an error-level exception, and records
 * the address involved in Uri when one can be found.
 */
using System;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.DrateDex.Exceptions
{
    /// <summary>
    /// Exception type for exceptions that are encountered when making calls to web
    /// service components.
    /// </summary>
    public class ClientWebServiceException : BaseException
    {
        public string Uri { get; private set; }

        public ClientWebServiceException(string message, Exception serverFaultOpt = null, string baseUriForErrorMessage = null) :
            base(message, serverFaultOpt, null, LogMessageType.Error)
        {
            // An explicit non-empty address wins; otherwise the parser reads the address from the
            // inner fault, and with neither of them Uri stays null.
            if (!String.IsNullOrEmpty(baseUriForErrorMessage))
                Uri = baseUriForErrorMessage;
            else
            if (serverFaultOpt != null)
            {
                ClientWebServiceExceptionParser parser = new ClientWebServiceExceptionParser(serverFaultOpt);

                Uri = parser.Uri;
            }
        }
    }
}
