/*
 * Adapts an HttpResponseMessage to IWebResponse, caching on first use the body stream, the merged
 * header dictionary, the content-header dictionary and the gzip flag. HttpClientWebHandler presets
 * Stream with a buffered copy of an error body, which then replaces the content stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace MiviNor.Client.Services.Remote
{
    public class HttpResponseMessageWrapper : IWebResponse, IDisposable
    {
        public HttpResponseMessage Message { get; set; }
        private Stream _stream;
        private Dictionary<string, string> _headers;
        private Dictionary<string, string> _contentHeaders;
        private bool? _unzip;

        public HttpResponseMessageWrapper(HttpResponseMessage message)
        {
            Message = message;
        }

        public Stream Stream
        {
            // Blocks on the first read; later calls return the same stream object, so a stream
            // already consumed is not read again from the content.
            get { return _stream ?? (_stream = Message.Content.ReadAsStreamAsync().Result); }
            set { _stream = value; }
        }

        public Stream GetResponseStream()
        {
            return Stream;
        }

        public Dictionary<string, string> Headers
        {
            get
            {
                if (_headers == null)
                {
                    // Values of a repeated header are joined with ", ", and a content header
                    // overwrites a message header of the same name.
                    _headers = Message.Headers.ToDictionary(x => x.Key,
                        x => string.Join(", ", x.Value));
                    foreach (var keyValuePair in Message.Content.Headers)
                    {
                        _headers[keyValuePair.Key] = string.Join(", ", keyValuePair.Value);
                    }
                }
                return _headers;
            }
        }

        public Dictionary<string, string> ContentHeaders
        {
            get
            {
                return _contentHeaders ??
                    (_contentHeaders = Message.Content.Headers.ToDictionary(x => x.Key, x => string.Join(", ", x.Value)));
            }
        }

        public long ContentLength
        {
            // Taken from the body stream's Length, so it is the size of the stream actually held
            // rather than a Content-Length header value.
            get { return Stream.Length; }
        }

        public HttpStatusCode StatusCode
        {
            get { return Message.StatusCode; }
        }

        public DateTime LastModified
        {
            // Without a Last-Modified header the value is 1 January 1971.
            get { return Message.Content.Headers.LastModified?.DateTime ?? new DateTime(1971, 1, 1); }
        }

        public string GetResponseHeader(string headerName)
        {
            return Headers.ContainsKey(headerName) ? Headers[headerName] : null;
        }

        public bool UnzipContent
        {
            get
            {
                // The flag is set to false before the read, so a failure leaves false cached for
                // later calls.
                if (_unzip != null) return _unzip.Value;
                _unzip = false;
                try
                {
                    _unzip = Message.Content.Headers.ContentEncoding.Contains("gzip");
                }
                catch (Exception ex)
                {
                    //catch this exception to support Win7 and below
                }
                return _unzip.Value;
            }
        }

        public void Dispose()
        {
            Message.Dispose();
        }
    }
}
