/*
 * Holds conditional GET state: status code, an optional If-Modified-Since time and a last-modified
 * UTC time. A response is fed in through OnHttpResponse.
 */
using System;
using System.Net;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface ICachedHttpGetContext
    {
        HttpStatusCode HttpStatusCode { get; }
        DateTime? IfModifiedSinceUtc { get; }
        DateTime LastModifiedUtc { get; }
        void OnHttpResponse(IWebResponse resp);
    }
}
