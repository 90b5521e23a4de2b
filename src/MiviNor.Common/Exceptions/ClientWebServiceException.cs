/*
 * Wraps a failed web service call and records the URI it went to. A non-empty
 * baseUriForErrorMessage wins; otherwise, given a fault, ClientWebServiceExceptionParser supplies
 * the URI, which is "-" when it finds none. With neither, Uri stays null.
 */
using System;

namespace MiviNor.Common.Exceptions
{
    [Serializable]
	public class ClientWebServiceException : BaseException
    {
        public string Uri { get; private set; }

        public ClientWebServiceException(string message, Exception serverFaultOpt = null, string baseUriForErrorMessage = null)
            : base(message, serverFaultOpt)
        {
            if(!string.IsNullOrEmpty(baseUriForErrorMessage))
            {
                Uri = baseUriForErrorMessage;
            }
            else if(serverFaultOpt != null)
            {
                var parser = new ClientWebServiceExceptionParser(serverFaultOpt);
                Uri = parser.Uri;
            }
        }

       
    }
}
