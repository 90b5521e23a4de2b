/*
 * Sends GET requests carrying a session token to a server and returns the response body as UTF-8
 * text. The base URL and token are kept between calls.
 */
using MiviNor.Client.Services.Remote;
using System;
using System.IO;
using System.Text;

namespace MiviNor.CommonMobile.Helpers
{
    public class LowLevelMiviNorClient
    {
        public string ServerBaseUrl { get; private set; }
        public string MiviNorSessionId { get; set; }

        public LowLevelMiviNorClient(string serverBaseUrl, string sessionId)
        {
            // Adds a trailing slash only when it is missing, so relative queries can be appended;
            // a base of "api" becomes "api/".
            var endSlash = serverBaseUrl.EndsWith("/") ? "" : "/";
            ServerBaseUrl = serverBaseUrl + endSlash;
            MiviNorSessionId = sessionId;
        }

        public string MakeRequest(string urlQuery)
        {
            var url = ServerBaseUrl + urlQuery;

            var request = new HttpWebRequestPortable(url);
            request.Method = "GET";
            request.Headers["MiviNorSessionToken"] = MiviNorSessionId;

            // Waits synchronously for the response. The response and its stream are disposed once
            // the body has been read.
            using (var response = HttpClientExtensions.ToIWebResponse(HttpClientWebHandler.GetResponse(request, null).Result))
            {
                using (var stream = response.GetResponseStream())
                {
                    // A missing stream yields null rather than an empty string.
                    if (stream == null) return null;
                    return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                }
            }
        }

        public string MakeEndSessionRequest()
        {
            // Asks the server to end the session identified by MiviNorSessionId.
            return MakeRequest("Base.svc/EndSession");
        }
    }
}
