/*
 * Issues GET, POST/PUT and DELETE calls through HttpWebRequestPortable and HttpClientWebHandler,
 * and turns each response into the requested type with ResponseConverter. Each public method has
 * two modes. With no callback it blocks and returns the result. With a callback it returns null or
 * default(T) at once and later passes the result or exception to that callback from a task
 * continuation. Most calls route failures through the RemoteExceptionHandler and record start and
 * completion counts with AppSerializerCounter. The proxy settings are static and shared by all
 * instances, while the timeout is per instance and can be raised later through IncreaseOptTimeout.
 */
using MiviNor.Client.Services.Remote;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Performance;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.Core.Exceptions;

namespace MiviNor.Client.Services.Remote
{
    public class MiviNorWebRequest
    {
        /// <summary>
        /// Static, so one credential applies process-wide; ShouldApplyProxyCredentials inspects it.
        /// </summary>
        public static NetworkCredential NetworkCredential { get; set; }
        public static bool UseProxyAuthentication { get; set; }
        public static string ProxyAddress { get; set; }
        public const string ContentTypeXml = "application/xml";
        public const string ContentTypeJson = "application/json";
        public const string ContentTypeBinary = "application/octet-stream";
        /// <summary>
        /// Hook that receives the HttpWebRequestPortable before sending on the GET, stream-upload
        /// and DELETE paths. The string PostOrPut uses _onPreSendWebClientRequestCb instead.
        /// </summary>
        private event OnPreSendHttpWebRequestCb _onPreSendHttpWebRequestCb;
        private event OnPreSendWebClientRequestCb _onPreSendWebClientRequestCb;
        private Encoding _encodingOpt = Encoding.UTF8;
        private RemoteExceptionHandler _remoteExceptionHandler;
        private bool _acceptGzipEncoding = true;
        /// <summary>
        /// Never null after construction, because the constructor substitutes 16000 for null.
        /// </summary>
        private int? _timeoutMillisOpt;
        /// <summary>
        /// Worst-case upload rate used to size stream-upload timeouts; at 0.005 MB/s a 10 MB body
        /// is allowed 10 / 0.005 = 2000 seconds.
        /// </summary>
        private double _minBandWidthMBps = 0.005;   // example fast DSL == 0.200 (megabytes/second) 
        private int _minFileUploadTimeoutSecs = 100; // anything less and we allow at least this.
        public MiviNorWebRequest(RemoteExceptionHandler remoteExceptionHandler, bool acceptGzipEncoding = true, OnPreSendHttpWebRequestCb onPreSendHttpWebRequestCb = null, OnPreSendWebClientRequestCb onPreSendWebClientRequestCb = null, int? timeoutMillisOpt = null, Encoding encodingOpt = null)
        {
            _remoteExceptionHandler = remoteExceptionHandler;
            _acceptGzipEncoding = acceptGzipEncoding;
            _onPreSendHttpWebRequestCb = onPreSendHttpWebRequestCb;
            _onPreSendWebClientRequestCb = onPreSendWebClientRequestCb;
            _timeoutMillisOpt = timeoutMillisOpt;

            // 16000 also acts as the marker that the stream PostOrPut checks to switch to a
            // size-based timeout, so passing 16000 explicitly triggers the same switch.
            if (_timeoutMillisOpt == null)
            {
                _timeoutMillisOpt = 16000;
            }
            // Without an encoding the UTF-8 initializer stays.
            _encodingOpt = encodingOpt ?? _encodingOpt;
        }

        /// <summary>
        /// Returns true when a credential exists and at least one of user name or password is
        /// non-empty.
        /// </summary>
        public static bool ShouldApplyProxyCredentials()
        {
            if (NetworkCredential == null || (string.IsNullOrEmpty(NetworkCredential.UserName) && string.IsNullOrEmpty(NetworkCredential.Password)))
                return false;

            return true;
        }

        /// <summary>
        /// GET with optional conditional caching. A cache context with IfModifiedSinceUtc makes the
        /// request conditional, and the cache context and response inspector each see every
        /// non-null response.
        /// </summary>
        public virtual T DownloadCachableResponse<T>(Uri uri, ICachedHttpGetContext cacheContextOpt = null, string xmlMethodElementOpt = null, FileInfo fileInfoOpt = null, string acceptOpt = null, OnCachableResult<T> onCachableResult = null, Action<IWebResponse> responseInspectorOpt = null)
        {
            AppSerializerCounter.Instance.AddWebServiceCallStatistic(uri);
            T resultDefaultType = default(T);

            bool isDownloadToFile = (fileInfoOpt != null);

            // A target file requires T to be FileInfo; the check throws ArgumentException before
            // any request is built.
            if (isDownloadToFile == true && typeof(T) != typeof(FileInfo))
                throw (new ArgumentException("Type paramter (T) must be FileInfo when argument fileInfoOpt (filename) is provided."));

            var req = new HttpWebRequestPortable(uri);
            HttpClientWebHandler.PostProcessHttpRequest(req);
            req.Method = "GET";
            if (acceptOpt != null)
                req.Accept = acceptOpt;
            // A zero or negative timeout leaves the request's own default timeout in place.
            if (_timeoutMillisOpt.HasValue && _timeoutMillisOpt > 0)
            {
                req.Timeout = _timeoutMillisOpt.Value;
            }

            if (_onPreSendHttpWebRequestCb != null) _onPreSendHttpWebRequestCb(req);

            if (_acceptGzipEncoding)
                req.AutomaticDecompression = DecompressionMethods.GZip;

            // Adds the If-Modified-Since header so the server can reply 304 for unchanged content.
            if (cacheContextOpt != null && cacheContextOpt.IfModifiedSinceUtc != null)
                ((HttpWebRequestPortable)req).SetIfModifiedSince((DateTime)cacheContextOpt.IfModifiedSinceUtc);


            if (onCachableResult == null)
            {
                // The 304 handler wraps the send, and the fault handler wraps both. The response
                // can still come back null, so the inspector and the cache context are skipped in
                // that case while ResponseAs passes null to the converter.
                using (HttpResponseMessage httpResponse = _remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                                        {
                                            return _remoteExceptionHandler.TryCatchExtractNotModified304s(cacheContextOpt, () =>
                                                   {
                                                       return HttpClientWebHandler.GetResponseSync(req, null);
                                                   });
                                        }))
                {
                    AppSerializerCounter.Instance.CompleteWebServiceCallStatistic(uri);
                    if (httpResponse != null)
                    {
                        responseInspectorOpt?.Invoke(httpResponse.ToIWebResponse());
                        cacheContextOpt?.OnHttpResponse(httpResponse.ToIWebResponse());
                    }
                    return ResponseAs<T>(httpResponse, xmlMethodElementOpt: xmlMethodElementOpt, localFilePathOpt: fileInfoOpt);
                }
            }
            else
            {

                // Reading x.Result inside the same handler chain rethrows any send failure from
                // the task through those handlers into the catch below.
                HttpClientWebHandler.GetResponse(req, null).ContinueWith(x =>
                {
                    try
                    {
                        using (var response = _remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                        {
                            return _remoteExceptionHandler.TryCatchExtractNotModified304s(cacheContextOpt, () =>
                            {
                                return x.Result;
                            });

                        }))
                        {
                            AppSerializerCounter.Instance.CompleteWebServiceCallStatistic(uri);
                            if (response != null)
                            {
                                responseInspectorOpt?.Invoke(response.ToIWebResponse());
                                cacheContextOpt?.OnHttpResponse(response.ToIWebResponse());
                            }

                            onCachableResult(ResponseAs<T>(response, xmlMethodElementOpt, fileInfoOpt), cacheContextOpt, null);
                        }
                    }
                    catch (Exception exc)
                    {
                        if (exc is WebException)
                        {
                            lock (req)
                            {
                                if (exc is TaskCanceledException)
                                    exc = new ClientWebServiceException(string.Format("The async web request timed out after {0}ms.", req.Timeout), exc, null);
                            }
                        }

                        // Completes the statistic on the failure path too, so every started call
                        // is closed exactly once.
                        AppSerializerCounter.Instance.CompleteWebServiceCallStatistic(uri);
                        onCachableResult(resultDefaultType, cacheContextOpt, exc);
                    }
                });
                // The caller receives default(T) now; the real value arrives only through
                // onCachableResult.
                return resultDefaultType;
            }
        }

        public enum HttpPostOrPut
        {
            Post,
            Put,
        }
        /// <summary>
        /// Streams a request body. When disposeStream is true the stream is disposed on return, or on
        /// the async path once the background send has finished with it.
        /// </summary>
        public virtual T PostOrPut<T>(Stream stream, HttpPostOrPut postOrPut, Uri uriBase, string webMethod, string queryParmsOpt = null, string contentTypeOpt = null, bool disposeStream = true, FileInfo responseFileInfo = null, OnResult<T> onResult = null)
        {
            try
            {
                AppSerializerCounter.Instance.AddWebServiceCallStatistic(uriBase);

                T resultDefaultType = default(T);

                HttpWebRequestPortable req = new HttpWebRequestPortable(uriBase + (string.IsNullOrEmpty(webMethod) ? "" : "/" + webMethod) + (string.IsNullOrEmpty(queryParmsOpt) ? "" : "?" + queryParmsOpt));
                HttpClientWebHandler.PostProcessHttpRequest(req);
                // Response root element name: null when writing to a file or when webMethod
                // contains a slash, otherwise webMethod itself, e.g. "GetData" gives "GetData" and
                // "a/b" gives null.
                string xmlMethodElement = responseFileInfo!=null ? null : ((webMethod ?? "").Contains("/") ? null : webMethod);

                if (_onPreSendHttpWebRequestCb != null) _onPreSendHttpWebRequestCb(req);

                if (_acceptGzipEncoding)
                    req.AutomaticDecompression = DecompressionMethods.GZip;

                // if stream then we will do a dynamic timeout.
                req.Timeout = _timeoutMillisOpt == 16000 ? Math.Max(_minFileUploadTimeoutSecs, (int)(stream.Length * 1.0e-6 / _minBandWidthMBps)) * 1000 : _timeoutMillisOpt.GetValueOrDefault();

                // With write buffering off, the declared length must match the bytes the stream
                // actually supplies.
                req.ContentLength = stream.Length;
                req.Method = postOrPut.ToString().ToUpperInvariant();
                req.ContentType = contentTypeOpt ?? ContentTypeBinary;
                req.AllowWriteStreamBuffering = false;

                if (onResult == null)
                {
                    return (_remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                    {
                        using (var response = HttpClientWebHandler.GetResponseSync(req, stream))
                        {
                            return ResponseAs<T>(response, xmlMethodElement, localFilePathOpt: responseFileInfo);
                        }
                    }));
                }
                else
                {
                    // The stream is disposed in the continuation once the send has finished with
                    // it, before the response is converted; the finally block leaves it alone in
                    // this mode.
                    HttpClientWebHandler.GetResponse(req, stream).ContinueWith(x =>
                    {
                        if (disposeStream == true)
                            stream.Dispose();
                        try
                        {
                            using (var response = _remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                            {
                                return x.Result;
                            }))
                            {
                                onResult(ResponseAs<T>(response, xmlMethodElement, responseFileInfo), null);
                            }
                        }
                        catch (Exception exc)
                        {
                            onResult(resultDefaultType, exc);
                        }
                    });
                    return resultDefaultType;
                }
            }
            finally
            {
                // Synchronous mode only; it runs on both return and exception, after the send has
                // consumed the stream.
                if (disposeStream == true && onResult == null)
                    stream.Dispose();
            }
        }

        /// <summary>
        /// String body upload. It uses the web-client hook and the configured encoding, sends an
        /// empty body when bodyTextOpt is null, and does not record completion statistics.
        /// </summary>
        public virtual string PostOrPut(HttpPostOrPut postOrPut, Uri uri, string bodyTextOpt = null, string contentTypeOpt = null, OnResult<string> onResult = null)
        {
            AppSerializerCounter.Instance.AddWebServiceCallStatistic(uri);
            HttpWebRequestPortable client = new HttpWebRequestPortable(uri);
            client.Encoding = _encodingOpt;
            if (!string.IsNullOrEmpty(contentTypeOpt))
                client.ContentType = contentTypeOpt;

            if (_onPreSendWebClientRequestCb != null) _onPreSendWebClientRequestCb(client);

            string restVerb = postOrPut.ToString().ToUpperInvariant();
            if (onResult == null)
            {
                return _remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                {
                    using (var response = HttpClientWebHandler.UploadStringSync(client, restVerb, bodyTextOpt ?? ""))
                    {
                        // Blocks on reading the content, which is acceptable because this branch
                        // is already synchronous.
                        return response.Content.ReadAsStringAsync().Result;
                    }
                });
            }
            else
            {
                HttpClientWebHandler.UploadString(client, restVerb, bodyTextOpt ?? "").ContinueWith(x =>
                {
                    // A faulted task yields a null string together with the converted exception. A
                    // successful one passes its text with the conversion of a null exception.
                    onResult(x.IsFaulted ? null : x.Result.Content.ReadAsStringAsync().Result, FaultUtil.ConvertWebExceptionIntoFaultOrEnhancedWebException(x.Exception));
                });
                return null;
            }
        }

        public virtual T Delete<T>(Uri uriBase, string webMethod, string queryParmsOpt = null, OnResult<T> onResult = null)
        {
            AppSerializerCounter.Instance.AddWebServiceCallStatistic(uriBase);
            T resultDefaultType = default(T);

            HttpWebRequestPortable req = new HttpWebRequestPortable(uriBase + (string.IsNullOrEmpty(webMethod) ? "" : "/" + webMethod) + (string.IsNullOrEmpty(queryParmsOpt) ? "" : "?" + queryParmsOpt));
            HttpClientWebHandler.PostProcessHttpRequest(req);
            // Same root-element rule as the stream upload: null when webMethod contains a slash.
            string xmlMethodElement = (webMethod ?? "").Contains("/") ? null : webMethod;

            if (_onPreSendHttpWebRequestCb != null) _onPreSendHttpWebRequestCb(req);

            if (_acceptGzipEncoding)
                req.AutomaticDecompression = DecompressionMethods.GZip;

            // Assigns the stored timeout without the positive-value check that the GET path
            // applies.
            req.Timeout = _timeoutMillisOpt ?? req.Timeout;

            req.Method = "DELETE";


            if (onResult == null)
            {
                return (_remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                {
                    using (var response = HttpClientWebHandler.GetResponseSync(req, null))
                    {
                        return ResponseAs<T>(response, xmlMethodElement, null);
                    }
                }));
            }
            else
            {
                HttpClientWebHandler.GetResponse(req, null).ContinueWith(x =>
                {
                    try
                    {
                        using (var response = _remoteExceptionHandler.TryCatchExtractAndRethrowFaults(() =>
                        {
                            return x.Result;
                        }))
                        {
                            onResult(ResponseAs<T>(response, xmlMethodElement), null);
                        }
                    }
                    catch (Exception exc)
                    {
                        onResult(resultDefaultType, exc);
                    }
                });
                return resultDefaultType;
            }
        }

        /// <summary>
        /// A null response reaches the converter as a null IWebResponse, and the converter alone
        /// decides the result.
        /// </summary>
        private static T ResponseAs<T>(HttpResponseMessage response, string xmlMethodElementOpt = null, FileInfo localFilePathOpt = null)
        {
            return new ResponseConverter().Read<T>(response != null ? response.ToIWebResponse() : null, xmlMethodElementOpt: xmlMethodElementOpt, localFilePathOpt: localFilePathOpt);
        }

        /// <summary>
        /// Multiplies a positive timeout by 1.5, for example 16000 to 24000 to 36000 ms, and
        /// returns false when it is not positive. After the first increase the value is no longer
        /// 16000, so stream uploads stop using the size-based timeout.
        /// </summary>
        protected bool IncreaseOptTimeout()
        {
            if (_timeoutMillisOpt.HasValue && _timeoutMillisOpt > 0)
            {
                _timeoutMillisOpt = (int)(_timeoutMillisOpt.Value * 1.5);
                return true;
            }
            return false;
        }

        protected int? TimeoutMillisOpt { get { return _timeoutMillisOpt; } }
    }
}
