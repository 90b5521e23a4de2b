using System.Collections.Generic;

namespace System.Net
{
    /// <summary>
    /// The request settings HttpClientWebHandler turns into an HttpRequestMessage.
    /// </summary>
    public interface IHttpWebRequest
    {
        Uri RequestUri { get; }
        string Method { get; set; }
        Dictionary<string, string> Headers { get; }
        string Accept { get; set; }
        string ContentType { get; set; }
        int Timeout { get; set; }
        DecompressionMethods AutomaticDecompression { get; set; }
    }
}
