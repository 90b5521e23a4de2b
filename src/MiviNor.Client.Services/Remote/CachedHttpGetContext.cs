using System;
using System.Globalization;
using System.Net;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>Holds contextual data for cached http get.</summary>
    public class CachedHttpGetContext : ICachedHttpGetContext
    {
        /// <summary>Gets the optional If-Modified-Since value as UTC.</summary>
        public DateTime? IfModifiedSinceUtc { get; private set; }
        /// <summary>Gets the Last-Modified response header value as UTC.</summary>
        public DateTime LastModifiedUtc { get; private set; }
        /// <summary>Gets the Expires response header value as UTC.</summary>
        public DateTime? ExpiresUtc { get; private set; }
        /// <summary>Gets the HTTP response code.</summary>
        public HttpStatusCode HttpStatusCode { get; private set; }

        /// <summary>Constructor.</summary>
        public CachedHttpGetContext(DateTime? ifModifiedSinceUtc)
        {
            IfModifiedSinceUtc = ifModifiedSinceUtc;
            // A null value is allowed and skips the check. A value whose Kind is Local or
            // Unspecified is rejected, even if it already holds a UTC time.
            if (IfModifiedSinceUtc.HasValue && (IfModifiedSinceUtc.Value.Kind != DateTimeKind.Utc))
            {
                throw new ClientException("IfModifiedSinceUtc timestamp is not UTC");
            }
        }

        public void OnHttpResponse(IWebResponse resp)
        {
            // These values are filled in from the response, so they stay at their defaults until
            // this method is called.
            HttpStatusCode = resp.StatusCode;
            // LastModified is always converted, whether or not the response carried the header.
            // ToUniversalTime treats an Unspecified kind as local time.
            LastModifiedUtc = resp.LastModified.ToUniversalTime();
            DateTime expires;
            // The header name is taken from the enum name, "Expires".
            string header = resp.GetResponseHeader(HttpResponseHeader.Expires.ToString());
            // If the Expires header is missing or can't be parsed, ExpiresUtc keeps its earlier
            // value. On a fresh context that value is null.
            if (!string.IsNullOrEmpty(header) &&
                header.TryParseInvariantDateTime(out expires, DateTimeStyles.AssumeUniversal))
            {
                // AssumeUniversal makes a string with no zone parse as UTC. Converting back to UTC
                // keeps the stored Kind as Utc.
                ExpiresUtc = expires.ToUniversalTime();
            }
        }
    }
}
