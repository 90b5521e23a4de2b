/*
 * Sends IHttpWebRequest descriptions through cached HttpClient instances, one per timeout value.
 * Every public entry point funnels into the private GetResponse(IHttpWebRequest, HttpContent),
 * which copies the request's headers into an HttpRequestMessage and maps cancellation, proxy
 * rejection and error statuses to TimeoutException, WebException and MobileWebException. The Sync
 * variants block on the task and pass failures through HandleSessionExpirationException. The
 * client cache is emptied when the string from GetProxySettings changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;
using System.Net.Http.Headers;
using System.IO;

namespace MiviNor.Client.Services.Remote
{
    public class HttpClientWebHandler
    {
        /// <summary>
        /// Maps a timeout in milliseconds to a new client; 0 keeps HttpClient's default timeout,
        /// while 5000 gives a five-second one.
        /// </summary>
        public static Func<int, HttpClient> HttpClientFactoryFunction { get; set; } = (ms) =>
            {
                if(ms != 0) return new HttpClient()
                {
                    Timeout = TimeSpan.FromMilliseconds(ms)
                };
                else
                    return new HttpClient();
            };

        public static Action<IHttpWebRequest> PostProcessHttpRequest { get; set; } = r => { };

        /// <summary>
        /// Polled by CheckIfProxyWasChanged; any change in the returned string discards every
        /// cached client.
        /// </summary>
        public static Func<String> GetProxySettings { get; set; } = () => "";

        private static DateTime _lastProxyCheckTime = DateTime.MinValue;

        /// <summary>
        /// Keyed by timeout in milliseconds; read and written only inside a lock on this
        /// dictionary.
        /// </summary>
        private static readonly Dictionary<int, HttpClient> HttpClientsByTimeout = new Dictionary<int, HttpClient>();
        private static string _lastProxySettings;

        public static HttpResponseMessage GetResponseSync(IHttpWebRequest req, Stream stream = null)
        {
            try
            {
                // Result blocks and wraps any failure in an AggregateException, the shape
                // HandleSessionExpirationException inspects.
                return GetResponse(req, stream).Result;
            }
            catch (Exception outerException)
            {
                HandleSessionExpirationException(outerException);
                throw;
            }
        }

        /// <summary>
        /// Throws a WebException wrapping the MobileWebException when that is the first inner
        /// exception of an AggregateException; for any other exception it returns and the caller
        /// rethrows the original.
        /// </summary>
        private static void HandleSessionExpirationException(Exception ex)
        {
            if (ex is AggregateException)
            {
                var serverError = (ex as AggregateException).InnerExceptions[0] as MobileWebException;
                if (serverError != null)
                    throw new WebException(serverError.Message, serverError);
            }
        }

        public static Task<HttpResponseMessage> GetResponse(IHttpWebRequest req, Stream stream = null)
        {
            return GetResponse(req, stream == null ? null : new StreamContent(stream));
        }

        public static HttpResponseMessage UploadStringSync(HttpWebRequestPortable req, string restVerb, string body)
        {
            try
            {
                return UploadString(req, restVerb, body).Result;
            }
            catch (Exception outerException)
            {
                HandleSessionExpirationException(outerException);
                throw;
            }
        }

        public static Task<HttpResponseMessage> UploadString(HttpWebRequestPortable req, string restVerb, string body)
        {
            req.Method = restVerb;
            return GetResponse(req, new StringContent(body, req.Encoding,req.ContentType));
        }

        private static Task<HttpResponseMessage> GetResponse(IHttpWebRequest req, HttpContent requestContent = null)
        {
            var httpClient = GetHttpClientWithTimeout(req.Timeout);
            // Only an exact GZip value adds the header; a combined flag such as GZip | Deflate
            // does not.
            if (req.AutomaticDecompression == DecompressionMethods.GZip)
            {
                req.Headers["Accept-Encoding"] = "gzip";
            }

            if (!string.IsNullOrEmpty(req.ContentType))
            {
                req.Headers["Content-Type"] = req.ContentType;
            }

            if (!string.IsNullOrEmpty(req.Accept))
            {
                req.Headers["Accept"] = req.Accept;
            }

            // Any method other than GET or POST, DELETE included, is sent as PUT.
            var request = new HttpRequestMessage()
            {
                Method = req.Method == "GET" ? HttpMethod.Get : req.Method == "POST" ? HttpMethod.Post : HttpMethod.Put,
                RequestUri = req.RequestUri,
            };
            request.Content = requestContent;

            // Content headers belong on HttpContent, so with no body they are dropped;
            // TryAddWithoutValidation accepts values that strict header parsing would reject.
            foreach (string key in req.Headers.Keys)
            {
                if (key.StartsWith("Content"))
                {
                    if (request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(key, req.Headers[key]);
                }
                else
                {
                    request.Headers.TryAddWithoutValidation(key, req.Headers[key]);
                }
            }

            return httpClient.SendAsync(request).ContinueWith(x =>
            {
                // HttpClient reports its own timeout as a cancelled task, so cancellation is
                // surfaced as a timeout.
                if (x.IsCanceled)
                    throw new TimeoutException("Timeout calling " + req.RequestUri);

                if (x.IsFaulted)
                    throw x.Exception;

                // A proxy that refuses the request (407) has not let it reach the server: a connection failure, as the
                // mobile callers read it (PresentationControllerMobile then asks for the proxy's user name and password).
                if (x.Result.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    throw new WebException(x.Result.ReasonPhrase, WebExceptionStatus.ConnectFailure);

                MemoryStream memStream = null;
                try
                {
                    if (x.Result.IsSuccessStatusCode)
                    {
                            return x.Result;
                    }
                    // The error body is buffered so it stays readable from the exception after the
                    // response is handled.
                    var stream = x.Result.Content.ReadAsStreamAsync().Result;
                    memStream = new MemoryStream();
                    stream.CopyTo(memStream);
                    memStream.Position = 0;
                    // With a non-success status this throws, so the catch below runs on this path
                    // and wraps the error together with the buffered body.
                    x.Result.EnsureSuccessStatusCode();
                    return null;
                }
                catch (Exception ex)
                {
                    throw new MobileWebException(new HttpResponseMessageWrapper(x.Result) { Stream = memStream }, ex.ToString());
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Returns true at most once per ten-second window and only when the setting string differs
        /// from the last one seen; the first call compares against null, so any non-null first
        /// result counts as a change.
        /// </summary>
        private static bool CheckIfProxyWasChanged()
        {
            if (DateTime.Now.Subtract(_lastProxyCheckTime) < TimeSpan.FromSeconds(10))
                return false;
            _lastProxyCheckTime = DateTime.Now;
            var newProxySettings = GetProxySettings();
            if (_lastProxySettings != newProxySettings)
            {
                _lastProxySettings = newProxySettings;
                return true;
            }
            return false;
        }

        private static HttpClient GetHttpClientWithTimeout(int timeout)
        {
            lock (HttpClientsByTimeout)
            {
            // Clearing makes later requests build fresh clients through HttpClientFactoryFunction
            // under the new proxy setting.
            if (CheckIfProxyWasChanged())
                HttpClientsByTimeout.Clear();
            HttpClient httpClient;
            if (HttpClientsByTimeout.TryGetValue(timeout, out httpClient)) return httpClient;

            httpClient = HttpClientFactoryFunction(timeout);
            HttpClientsByTimeout[timeout] = httpClient;

            return httpClient;
            }
        }
    }
}
