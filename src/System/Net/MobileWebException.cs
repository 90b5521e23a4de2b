/*
 * Carries the failed response as IWebResponse, so handlers can read its status, headers and
 * buffered body after an HTTP error.
 */
using MiviNor.Client.Services.Remote;

namespace System.Net
{
    public class MobileWebException : Exception
    {
        public IWebResponse Response { get; set; }

        public MobileWebException(IWebResponse response)
        {
            Response = response;
        }

        public MobileWebException(IWebResponse response, string message)
            : base(message)
        {
            Response = response;
        }
    }
}
