/*
 * Adapts an HttpWebResponse to IWebResponse by forwarding each member to it, so such a response
 * can go through the same CompressionHelper path as HttpResponseMessageWrapper. Only the gzip flag
 * is cached; Headers builds a new dictionary on every read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace MiviNor.Client.Services.Remote
{
    public class WebResponseWrapper : IWebResponse, IDisposable
    {
        public WebResponseWrapper(HttpWebResponse message)
        {
            // Rejecting null at construction lets every member forward without checks.
            if (message == null)
                throw new ArgumentException("message cannot be null");

            Message = message;
        }

        public HttpWebResponse Message { get; set; }
        private bool? _unzip;

        public Stream GetResponseStream()
        {
            return Message.GetResponseStream();
        }

        public Dictionary<string, string> Headers
        {
            get
            {
                return Message.Headers.AllKeys.ToDictionary(x => x,
                    x => Message.Headers[x]);
            }
        }

        /// <summary>
        /// The explicit interface member and the public property return the same value.
        /// </summary>
        long IWebResponse.ContentLength
        {
            get { return Message.ContentLength; }
        }
        public long ContentLength
        {
            get { return Message.ContentLength; }
        }

        public HttpStatusCode StatusCode
        {
            get { return Message.StatusCode; }
        }

        public DateTime LastModified
        {
            get { return Message.LastModified; }
        }

        public string GetResponseHeader(string headerName)
        {
            return Message.GetResponseHeader(headerName);
        }

        public bool UnzipContent
        {
            get
            {
                if (_unzip != null) return _unzip.Value;
                _unzip = false;
                try
                {
                    // A missing Content-Encoding header throws KeyNotFoundException, which the
                    // catch turns into false; only the exact value gzip counts.
                    var contentEncodingHeader = Headers["Content-Encoding"];
                    _unzip = contentEncodingHeader == "gzip";
                }
                catch 
                {
                    //catch this exception to support Win7 and below
                }
                return _unzip.Value;
            }
        }

        public void Dispose()
        {
            // Disposing closes the wrapped response along with its stream.
            Message.Dispose();
        }
    }
}
