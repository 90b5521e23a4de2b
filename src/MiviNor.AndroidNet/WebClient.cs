/*
 * Downloads data over HTTP on Android and carries proxy settings and a session token that are
 * shared across the process. The static download methods read DefaultProxyInfo, which calls a
 * caller-supplied callback. If the proxy has no user name, they use a ModernHttpClient HttpClient
 * with only the proxy host and port. If it has a user name, they use System.Net.WebClient, whose
 * proxy carries the credential. Instance members read status, headers and last-modified time from
 * a HttpURLConnection field and throw or return null when it is unset.
 */
using System;
using Java.IO;
using Java.Net;

using System.Net;
using System.Net.Http;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http.Headers;
using MiviNor.Common.Core.Exceptions;
using ModernHttpClient;
using MiviNor.Enumerations.Constants;
using Android.Util;

namespace MiviNor.AndroidNet
{
	/// <summary>
	/// MiviNor specific web client for Android.
	/// </summary>
	public class WebClient : IDisposable
	{
        /// <summary>
        /// Holds the proxy host and port plus optional credentials. Both setter overloads update
        /// User, Password and Credential inside one lock so the three stay consistent.
        /// </summary>
        public class ProxyInfo
        {
            public string Host { get; set; }
            public int Port { get; set; }
            public string User { get; private set; }
            public string Password { get; private set; }

            public bool NoProxy
            {
                get
                {
                    // An empty or whitespace-only host means the proxy is not used.
                    return string.IsNullOrWhiteSpace(Host);
                }
            }

            object _lock = new object();
            public NetworkCredential Credential { get; private set; }

            public  WebProxy GetProxy()
            {
                if(string.IsNullOrEmpty(Host))
                { return null; }
                return new WebProxy(Host, Port) {Credentials = Credential };

            }

            public void SetUserAndPassword(string user, string password)
            {
                lock (_lock)
                {
                    User = user;
                    Password = password;

                    if (user != null)
                    {
                        Credential = new NetworkCredential(GetLogin(user), password, GetDomain(user));
                    }
                    else
                    {
                        Credential = null;
                    }
                }
            }

            public void SetUserAndPassword(NetworkCredential networkCredential)
            {
                lock (_lock)
                {
                    if (networkCredential == null)
                    {
                        User = null;
                        Password = null;
                    }
                    else
                    {
                        User = networkCredential.UserName;
                        Password = networkCredential.Password;
                    }
                    // A null credential clears User and Password as well.
                    Credential = networkCredential;
                }
            }

            static string GetDomain(string userName)
            {
                // Only the first backslash counts. "a\b\c" yields domain "a" and login "b\c".
                var p = userName.IndexOf("\\", StringComparison.Ordinal);

                if (p <= -1)
                {
                    return string.Empty;
                }

                return userName.Substring(0, p);
            }

            //user can be 'mydomain\userName' or 'userName'
            //if domain is present, it is removed from the resulting string

            static string GetLogin(string userName)
            {
                var p = userName.IndexOf("\\", StringComparison.Ordinal);

                if (p <= -1)
                {
                    return userName;
                }
                return userName.Substring(p + 1, userName.Length - p - 1);
            }
        }
        /// <summary>
        /// Callback that receives the previous ProxyInfo (null on the first call) and returns the
        /// one to use. When it is unset, no proxy is configured.
        /// </summary>
        public static Func<ProxyInfo, ProxyInfo> GetProxyInfo;
        /// <summary>
        /// Caches the callback's last result so that result can be passed back on the next read of
        /// DefaultProxyInfo.
        /// </summary>
        static ProxyInfo _currentProxyInfo = null;

        HttpClient _httpClient;
		HttpURLConnection _connection;

        /// <summary>
        /// Blocks on the async call through .Result. Unlike DownloadFile, it sets no session
        /// header, timeout or encoding.
        /// </summary>
        public static byte[] DownloadData(string address)
        {
            if(!IsProxyWithAuthentication())
            {
                var client = CreateHttpClient();
                return client.GetByteArrayAsync(address).Result;
            }

            // Uses System.Net.WebClient here because CreateHttpClient puts only host and port on
            // the proxy, while GetProxy also attaches Credential.
            var webClient = new System.Net.WebClient { Proxy = DefaultProxyInfo.GetProxy() };
            return webClient.DownloadData(address);
        }

        /// <summary>
        /// Session token sent as the MiviNorSessionToken header. It is cleared when the server
        /// reports an expired or missing session.
        /// </summary>
        public static string MiviNorSessionId { get; set; }

        public static byte[] DownloadFile(string address, bool acceptGzip = true)
        {
            if (!IsProxyWithAuthentication())
            {
                using (var httpClient = CreateHttpClient())
                {
                    // 10000 ms, so a stalled request fails after ten seconds.
                    httpClient.Timeout = TimeSpan.FromMilliseconds(10000);

                    if (!string.IsNullOrEmpty(MiviNorSessionId))
                    {
                        httpClient.DefaultRequestHeaders.Add("MiviNorSessionToken", MiviNorSessionId);
                    }

                    // Asking for identity encoding makes the server send the body uncompressed.
                    if (!acceptGzip)
                        httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "identity");

                    // response from a download
                    var response = httpClient.GetAsync(address).Result;

                    if (!response.IsSuccessStatusCode)
                    {
                        Log.Debug("WebClient", "Response is not OK");

                        // The error body is read so it can be searched for the session failure
                        // reasons by their enum names.
                        var errorMessage = response.Content.ReadAsStringAsync().Result;

                        bool sessionExpiredException = errorMessage.Contains(MiviNorWebSessionException.Reason.SessionExpired.ToString());
                        bool sessionTokenNameMissingException = errorMessage.Contains(MiviNorWebSessionException.Reason.SessionTokenNameMissing.ToString());

                        if (sessionExpiredException || sessionTokenNameMissingException)
                        {
                            // Clearing the token means the next download sends no session header
                            // until a new token is set.
                            MiviNorSessionId = null;
                            
                            // Android is accessing resources on a thread other than the UI thread.
                            // (MiviNorWebSessionException is a UI exception.)
                            // Therefore, a fake exception is thrown to handle this exception.
                            throw new MiviNorWebSessionException(
                                "Jury-rigged exception on Android",
                                sessionExpiredException ? MiviNorWebSessionException.Reason.SessionExpired : MiviNorWebSessionException.Reason.SessionTokenNameMissing,
                                MiviNorWebSessionException.SuggestedAction.Abort,
                                null,
                                LogMessageType.ExceptionError);
                        }

                        // Any other failure status throws HttpRequestException here, so execution
                        // continues only after a success status.
                        response.EnsureSuccessStatusCode();
                    }

                    // throws if bad connection and result is null
                    Log.Debug("WebClient", "Get InputStream and copy it to file");

                    // Other non-success responses have already thrown, so only success bodies
                    // reach here.
                    return response.Content.ReadAsByteArrayAsync().Result;

                }//end using httpClient
            }

            // On the authenticated-proxy path, only the session header is added. The acceptGzip
            // flag and the ten-second timeout do not apply.
            var webClient = new System.Net.WebClient { Proxy = DefaultProxyInfo.GetProxy() };
            if(!string.IsNullOrEmpty(MiviNorSessionId))
            { webClient.Headers.Add("MiviNorSessionToken", MiviNorSessionId); }
            return webClient.DownloadData(address);
        }

        void CheckConnection()
        {
            if (_connection == null)
            {
                throw new InvalidOperationException("Connection is not initialized");
            }
        }


        /// <summary>
        /// Returns null instead of throwing when no connection is set, unlike the members below
        /// that call CheckConnection.
        /// </summary>
        public IDictionary<string, IList<string>> ResponseHeaders
        {
            get
            {
                if (_connection == null) { return null; }
                return _connection.HeaderFields;
            }
        }

        public bool IsResponseGZipped
        {
            get
            {
                CheckConnection();
                if (_connection.HeaderFields == null)
                {
                    throw new InvalidOperationException("No response headers");
                }
                // Contains compares whole values, so a header with the value "gzip" matches, but a
                // single value "gzip, deflate" does not.
                return _connection.HeaderFields.ContainsKey("Content-Encoding") && _connection.HeaderFields["Content-Encoding"].Contains("gzip");
            }
        }

        public string GetReponseHeader(string header)
        {
            CheckConnection();
            if (_connection.HeaderFields == null)
            {
                throw new InvalidOperationException("No response headers");
            }
            // A missing header and any error during lookup both produce an empty string. Several
            // values are joined with commas, so values "a" and "b" give "a,b".
            try
            {
                var headers = _connection.HeaderFields[header];
                if (headers == null || headers.Count == 0)
                {
                    return "";
                }

                return string.Join(",", headers);
            }catch(Exception ex)
            {
                Log.Debug("MiviNor", "General exception in GetResponse:\n{0}", ex.ToString());
                return "";
            }
        }

        public DateTime GetLastModified()
        {
            CheckConnection();
            // LastModified is milliseconds since 1970-01-01, so 86400000 gives 1970-01-02. A value
            // of 0 (not known) gives 1970-01-01 itself.
            return new DateTime(1970, 1, 1).AddMilliseconds(_connection.LastModified);
        }

        public System.Net.HttpStatusCode? StatusCode
        {
            get
            {
                if (_connection == null) { return null; }
                try
                {
                    // Returns null when reading the response code throws, as well as when no
                    // connection is set.
                    return (System.Net.HttpStatusCode)_connection.ResponseCode;
                }
                catch {
                    return null;
                };
            }
        }


        #region Proxy

        public static HttpClient CreateHttpClient()
        {
            // Proxy credentials are not set on this handler. IsProxyWithAuthentication decides
            // whether callers use this client or System.Net.WebClient.
            var httpClientHandler = new NativeMessageHandler();

            if (DefaultProxyInfo != null && !DefaultProxyInfo.NoProxy)
            {
                httpClientHandler.UseProxy = true;
                httpClientHandler.Proxy = new WebProxy(DefaultProxyInfo.Host, DefaultProxyInfo.Port);
            }
            return new HttpClient(httpClientHandler);
        }

        public static bool IsProxyWithAuthentication()
        {
            // True only when a proxy user name is present, even if the host is empty.
            return DefaultProxyInfo != null && !string.IsNullOrEmpty(DefaultProxyInfo.User);
        }

        public static ProxyInfo DefaultProxyInfo
        {
            get
            {
                if (GetProxyInfo == null)
                {
                    return null;
                }

                // Each read invokes the callback again and stores its result. A single download
                // can therefore invoke it several times, because IsProxyWithAuthentication and
                // CreateHttpClient each read this property more than once.
                return _currentProxyInfo = GetProxyInfo.Invoke(_currentProxyInfo);
            }
        }
        #endregion

        public static bool UseNativeCallsInDalRequests
        {
            get
            {
                return false;
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes the connection and the client and nulls both, so calling Dispose again does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            _connection?.Dispose();
            _connection = null;
            _httpClient?.Dispose();
            _httpClient = null;
        }
        #endregion
    }//end class
}//end namespace
