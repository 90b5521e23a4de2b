using System.Collections.Generic;
using System.IO;

namespace System.Net
{
    /// <summary>
    /// An HTTP response as the client reads it, whichever HTTP stack produced it.
    /// </summary>
    public interface IWebResponse : IDisposable
    {
        Stream GetResponseStream();
        Dictionary<string, string> Headers { get; }
        long ContentLength { get; }
        HttpStatusCode StatusCode { get; }
        DateTime LastModified { get; }
        string GetResponseHeader(string headerName);
        bool UnzipContent { get; }
    }
}
