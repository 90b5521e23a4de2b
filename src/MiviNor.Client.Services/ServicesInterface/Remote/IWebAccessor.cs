/*
 * Declares the low-level HTTP accessor: typed GET and POST, file upload, download and delete, and
 * cached GETs. Most calls accept optional timeout and retry settings as nullable ints, so callers
 * can leave them unset. Two events expose each outgoing request before it is sent, and a settable
 * action is provided for the moment a session ends or expires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IWebAccessor
    {
        bool DeleteFile(string uri, int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null);
        byte[] DownloadData(Uri uri, int? timeoutMillis = null, OnResult<byte[]> onResult = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null);
        /// <summary>
        /// This overload takes a string URI and an optional cache context and returns a
        /// MemoryStream. The Uri overload returns a byte array and accepts retry settings and a
        /// callback, which this one does not.
        /// </summary>
        MemoryStream DownloadData(string uri, ICachedHttpGetContext context = null, int? timeoutMillisOpt = null);
        FileInfo DownloadFile(string uri, string saveAsLocalPathName, int? timeoutMillis = null, OnCachableResult<FileInfo> onCachableResult = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null);
        T Get<T>(string uriBase, string getMethodOpt = null, string queryString = null, OnResult<T> cb = null, string acceptHeaderOpt = null, int? timeoutMillis = null, int? retryCount = null, int? secondsBetweenRetries = null, Action<IWebResponse> responseInspectorOpt = null);
        /// <summary>
        /// Unlike Get, the cache context comes first, and getMethodOpt and queryStringOrNull have
        /// no defaults, so callers must pass them even when they are null.
        /// </summary>
        T GetCachable<T>(ICachedHttpGetContext optCacheContext, string uriBase, string getMethodOpt, string queryStringOrNull, string acceptHeaderOpt = null, int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null, OnCachableResult<T> onResult = null, Action<IWebResponse> responseInspectorOpt = null);
        IList<T> GetEnumerable<T>(string uriBase, string getMethod, string queryString = null, OnResult<IList<T>> onResult = null, int? timeout = null);
        event OnPreSendHttpWebRequestCb OnSendHttpWebRequestCb;
        event OnPreSendWebClientRequestCb OnSendWebClientRequestCb;
        Action OnSessionEndedOrExpired { get; set; }
        /// <summary>
        /// The two Post methods differ in body handling: this one takes a typed object of type C
        /// and an optional response file, and the other takes raw body content with an optional
        /// content type.
        /// </summary>
        T Post<C, T>(string uriBase, string webMethod, string queryStringOpt = null, C postObj = default(C), OnResult<T> onResult = null, int? maxTimeoutMillis = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null, FileInfo responseFileInfo = null);
        T Post<T>(string uriBase, string webMethod, string queryStringOrNull, string bodyContent = null, string contentTypeOpt = null, OnResult<T> cb = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null);
        /// <summary>
        /// PostFile and PutFile share one signature, and allowOpenedForWriteInAnotherApp defaults
        /// to false in both.
        /// </summary>
        T PostFile<T>(string localAbsolutePath, string uriBase, string webMethod, string queryParmsOpt, bool allowOpenedForWriteInAnotherApp = false, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null);
        T PutFile<T>(string localAbsolutePath, string uriBase, string webMethod, string queryParmsOpt, bool allowOpenedForWriteInAnotherApp = false, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null);
    }
}
