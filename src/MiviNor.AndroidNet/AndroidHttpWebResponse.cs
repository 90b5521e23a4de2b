/*
 * Wraps a response that has already been received (status code, final URI, body stream, Expires
 * header value and last-modified time) as a WebResponse, so callers can read it through the
 * standard WebResponse members and the IMobileHttpWebResponse interface. Every value is fixed by
 * the constructor, and the body stream is handed out as is. Close and Dispose both act on that
 * same stream.
 */
using System;
using System.Net;
using System.IO;
using MiviNor.Enumerations.Constants;
using Android.Util;

namespace MiviNor.AndroidNet
{
	public class AndroidHttpWebResponse : WebResponse, IMobileHttpWebResponse
	{
        readonly HttpStatusCode _statusCode;
        readonly Uri _responseUri;
        Stream _responseStream;
        /// <summary>
        /// Starts empty, and nothing in this class adds entries to it.
        /// </summary>
        WebHeaderCollection _headers = new WebHeaderCollection();


        #region IMobileHttpWebResponse implementation

        public AndroidHttpWebResponse(HttpStatusCode statusCode, Uri responseUri, Stream responseStream, string expiresHeader, DateTime lastModified)
        {
            _statusCode = statusCode;
            _responseUri = responseUri;
            _responseStream = responseStream;
            LastModified = lastModified;
            ExpiresResponseHeader = expiresHeader;
        }

        public HttpStatusCode StatusCode
        {
            get { return _statusCode; }
        }

        public override Uri ResponseUri
        {
            get { return _responseUri; }
        }

        public override Stream GetResponseStream()
        {
            return _responseStream;
        }

        public DateTime LastModified { get; private set; }

        /// <summary>
        /// Case-sensitive match against the enum name "Expires". Any other name, including
        /// "expires", throws instead of returning a value.
        /// </summary>
        public string GetResponseHeader(string headerName)
        {
            if (headerName != HttpResponseHeader.Expires.ToString()) throw new NotImplementedException("Only HttpResponseHeader.Expires is supported at the moment");
            return ExpiresResponseHeader;
        }

        public override long ContentLength
        {
            // Always reports -1, the WebResponse value for an unknown length, whatever the stream
            // holds.
            get { return -1; }
        }

        public string ExpiresResponseHeader { get; private set; }

        public override void Close()
        {
            if (_responseStream != null)
            {
                _responseStream.Close();
            }
        }
        #endregion

        public override WebHeaderCollection Headers
        {
            get { return _headers; }
        }

        /// <summary>
        /// Nulls the stream after disposing it, so a second Dispose does nothing and
        /// GetResponseStream then returns null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_responseStream != null)
            {
                _responseStream.Dispose();
                _responseStream = null;
            }
        }
    }//end class
}//end namespace
