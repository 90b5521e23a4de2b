/*
 * Holds the settings for one HTTP request in the shape of HttpWebRequest: a target URI fixed at
 * construction, a method that defaults to GET, a header dictionary, and content and decompression
 * options.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Request settings in the shape of HttpWebRequest, sent through HttpClientWebHandler.
    /// </summary>
    public class HttpWebRequestPortable : IHttpWebRequest
    {
        /// <summary>
        /// new Uri throws on a null or malformed string, so a bad url fails here.
        /// </summary>
        public HttpWebRequestPortable(string url) : this(new Uri(url))
        {
        }

        public HttpWebRequestPortable(Uri uri)
        {
            RequestUri = uri;
        }

        public Uri RequestUri { get; private set; }
        public string Method { get; set; } = "GET";
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
        public string Accept { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// 0 keeps the HttpClient default timeout.
        /// </summary>
        public int Timeout { get; set; }
        public DecompressionMethods AutomaticDecompression { get; set; }
        public long ContentLength { get; set; }
        public bool AllowWriteStreamBuffering { get; set; } = true;
        public Encoding Encoding { get; set; }

        public void SetIfModifiedSince(DateTime value)
        {
            // The "R" format does not convert the time itself, so the value is converted to UTC
            // first to keep the GMT suffix honest. Assigning through the indexer means a later
            // call replaces the earlier header value.
            Headers["If-Modified-Since"] = value.ToUniversalTime().ToString("R");
        }
    }
}
