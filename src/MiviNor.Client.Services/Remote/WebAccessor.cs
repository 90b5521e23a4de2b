using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.Core.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using static MiviNor.Client.Services.Remote.MiviNorWebRequest;
using System.Xml.XPath;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Windows;

namespace MiviNor.Client.Services.Remote
{
	/// <summary>
	/// Basic means of accessing remote content via http.
	/// </summary>
	public class WebAccessor: IWebAccessor
	{
		static public readonly bool IsDebugCompile =
#if DEBUG
			true;
#else
			false;
#endif
		/// <summary>
		/// When larger than this, query string becomes POST XML in the body and becomes get method "fetch"
		/// </summary>
		public static int MaxGetQueryStringLength = 10000;

		RemoteExceptionHandler _remoteExceptionHandler;

		public bool AcceptGzipCompression
		{
			get; set;
		}

		public Encoding DefaultEncoding { get; set; }
		public event OnPreSendWebClientRequestCb OnSendWebClientRequestCb;
		public event OnPreSendHttpWebRequestCb OnSendHttpWebRequestCb;
		public Action OnSessionEndedOrExpired {
			get; set;
		}
		public int DefaultRetryCount { get; set; }
		public int DefaultSecondsBetweenRetries { get; set; }

		public WebAccessor (int defaultRetryCount = 0, int defaultSecondsBetweenRetries = 10)
		{
			SelfSignedCertificateValidator.InitIfNeeded ();

			AcceptGzipCompression = true;
			DefaultEncoding = Encoding.UTF8;
			DefaultRetryCount = defaultRetryCount;
			DefaultSecondsBetweenRetries = defaultSecondsBetweenRetries;
			_remoteExceptionHandler = new RemoteExceptionHandler (this);
			System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			System.Net.ServicePointManager.DefaultConnectionLimit = 10;
		}

		/// <summary>
		/// Download string with acceptHeader.
		/// 
		/// Accept header overrides the default acceptGzipEncoding, but the client
		/// must be able to manage various response types (xml, json, etc.)
		/// </summary>
		public string DownloadString (Uri uri, string acceptHeaderOpt = null,
			OnResult<string> onResult = null)
		{
			return DownloadString (uri, AcceptGzipCompression,
				encodingOpt: null,
				acceptHeaderOpt: acceptHeaderOpt,
				onPreSendHttpWebRequestCb: OnSendHttpWebRequestCb,
				onResult: onResult);
		}

		public T DownloadCachableResponse<T> (
			/// <summary>
			/// Url to download
			/// </summary>
			Uri uri,
			/// <summary>
			/// If null the download method GET is the short name portion of the base url
			/// </summary>
			ICachedHttpGetContext cacheContextOpt = null,
			/// <summary>
			/// If non-null, will insert this into the deserialized XML in the webMethod
			/// element for proper deserialization
			/// </summary>
			string xmlMethodElementOpt = null,
			string acceptHeaderOpt = null,
			int? timeoutMillisOpt = null,
			int? retryCountOpt = null,
			int? secondsBetweenRetriesOpt = null,
			OnCachableResult<T> onCachableResult = null,
			Action<IWebResponse> responseInspectorOpt = null)
		{
			bool acceptGzipCompression = this.AcceptGzipCompression;
			var mcwr = new MiviNorRetryableWebRequest(
				_remoteExceptionHandler,
				acceptGzipCompression,
				OnSendHttpWebRequestCb,
				OnSendWebClientRequestCb,
				timeoutMillisOpt,
				defaultEncodingOpt: DefaultEncoding,
				retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			return mcwr.DownloadCachableResponse<T> (
				uri,
				cacheContextOpt,
				xmlMethodElementOpt,
				acceptHeaderOpt: acceptHeaderOpt,
				onCachableResult: onCachableResult,
				responseInspectorOpt: responseInspectorOpt
			);
		}


		public byte[] DownloadData (
			/// <summary>
			/// Url to download
			/// </summary>
			Uri uri,
			int? timeoutMillisOpt = null,
			OnResult<byte[]> onResult = null,
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			bool acceptGzipCompression = this.AcceptGzipCompression;
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression, OnSendHttpWebRequestCb, OnSendWebClientRequestCb,
				timeoutMillisOpt, retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			ICachedHttpGetContext cacheContext = null;
			string xmlMethodElement = null;
			FileInfo fileInfoOpt = null;
			string acceptHeaderOpt = null;
			OnCachableResult<byte[]> onCachableResult = AsCachableResult(onResult);
			Action<IWebResponse> responseInspectorOpt = null;

			return mcwr.DownloadCachableResponse<byte[]> (
				uri,  cacheContext,  xmlMethodElement,
				fileInfoOpt,  acceptHeaderOpt,
				onCachableResult,  responseInspectorOpt);
		}

		/// <summary>
		/// Use in lieu of GetEnumerable() if the query string is too long and needs to be sent by post.
		/// This uses the post-based method "fetch".
		/// 
		/// Called by fetchAsCascade for initial main query
		/// </summary>
		public IList<T> FetchEnumerableUrlResults<T> (string uriString, OnResult<IEnumerable<T>> onResult = null)
		{
			return FetchEnumerableUrlResults<T> (new Uri(uriString),
				onResult == null ? null : new OnResult<IList<T>> ((list, ex) => onResult (list, ex)));
		}

		/// <summary>
		/// getMethod is "fetch" after chunking.  This uses the post-based method "fetch"
		/// </summary>
		public IList<T> FetchEnumerableUrlResults<T> (Uri uri, OnResult<IList<T>> onResult = null)
		{
			if(onResult == null) {
				return ConvertXmlResponse<IList<T>>(DownloadString (uri), null);
			}

			DownloadString (uri, null, (string xmlString, Exception ex) => {
				if(ex != null) {
					onResult(null, ex);
					return;
				}
				onResult(ConvertXmlResponse<IList<T>>(xmlString, null), ex);
			});

			return null;
		}

		/// <summary>
		/// Post file is like a put, but put semantically suggests that the localAbsolutePath file is to later 
		/// be downloaded from the server, and the post simply copies the file to a processing area, etc.
		/// </summary>
		public T PostFile<T> (string localAbsolutePath, string uriBase, string webMethod, string queryParmsOpt, 
			bool allowOpenedForWriteInAnotherApp = false, 
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			return PostOrPut<T>( MiviNorWebRequest.HttpPostOrPut.Post, localAbsolutePath, uriBase, webMethod, queryParmsOpt, 
				allowOpenedForWriteInAnotherApp,
				retryCountOpt,
				secondsBetweenRetriesOpt);
		}

		public T PutFile<T> (string localAbsolutePath, string uriBase, string webMethod, string queryParmsOpt, bool allowOpenedForWriteInAnotherApp = false,
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			return PostOrPut<T>( MiviNorWebRequest.HttpPostOrPut.Put, localAbsolutePath, uriBase, webMethod, queryParmsOpt, allowOpenedForWriteInAnotherApp,
				retryCountOpt,
				secondsBetweenRetriesOpt
			);
		}

		/// <summary>
		/// Downloads the file from the given url, storing it locally and returning the local file info.
		/// </summary>
		public FileInfo DownloadFile (string uri, string saveAsLocalPathName,
			int? timeoutMillisOpt = null, OnCachableResult<FileInfo> onCachableResult = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			bool acceptGzipCompression = true; // big files => compress always
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression, OnSendHttpWebRequestCb, OnSendWebClientRequestCb,
				timeoutMillisOpt, defaultEncodingOpt: DefaultEncoding, 
				retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries
			);

			string xmlMethodElement = null;

			return mcwr.DownloadCachableResponse<FileInfo> (
				new Uri (uri),
				cacheContextOpt: null,
				xmlMethodElementOpt: xmlMethodElement,
				fileInfoOpt: new FileInfo(saveAsLocalPathName),
				onCachableResult: onCachableResult,
				acceptHeaderOpt: null,
				responseInspectorOpt: null);
		}

		/// <summary>
		/// used by dataservice local to restful
		/// </summary>
		public bool DeleteFile (string uri,
			int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			bool acceptGzipCompression = true; // big files => compress always
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression,
				OnSendHttpWebRequestCb,
				OnSendWebClientRequestCb,
				timeoutMillisOpt, defaultEncodingOpt: DefaultEncoding,
				retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			return mcwr.Delete<bool>(new Uri (uri), null);
		}

		/// <summary>
		/// Downloads data from an uri into a MemoryStream.
		/// Will cache the content if cacheContext is non-null
		/// </summary>
		public MemoryStream DownloadData (string uri,
			ICachedHttpGetContext context = null,
			int? timeoutMillisOpt = null)
		{
			return DownloadCachableResponse<MemoryStream> (
				new Uri (uri),
				context, timeoutMillisOpt: timeoutMillisOpt);
		}

		public T Get<T> (string uriBase, string getMethodOpt, string queryStringOrNull,
			OnResult<T> onResult = null,
			string acceptHeaderOpt = null, int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null,
			Action<IWebResponse> responseInspectorOpt = null)
		{
			return GetCachable<T> (null, uriBase, getMethodOpt, queryStringOrNull, acceptHeaderOpt,
				timeoutMillisOpt, retryCountOpt, secondsBetweenRetriesOpt, AsCachableResult(onResult), responseInspectorOpt);
		}

		/// <summary>
		/// Handles 1.-n. dotted method names, e.g., from fetchAsCached recursive call, the
		/// getMethod is not just a long method name, it is a dotted path.  E.g., 
		/// getMethod.fetchAsCached may have a dotted string as a "method" (a method on a part of a property of the top level object: the service's asset query, e.g.,
		/// due to foreign key relationship)
		/// 
		/// Includes optimized GZIP compression download.
		/// 
		/// GetMethod/webMethod can be null to signify no additional webMethod name (e.g., for SimplServicesProxy,
		/// which is the top-level remote services call)
		/// </summary>
		public T GetCachable<T> (
			ICachedHttpGetContext optCacheContext, string uriBase, string getMethodOpt, string queryStringOrNull,
			string acceptHeaderOpt = null, int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null,
			OnCachableResult<T> onResult = null,
			Action<IWebResponse> responseInspectorOpt = null)
		{
			var uri = new Uri (uriBase +
				(!string.IsNullOrEmpty (getMethodOpt) ? "/" + getMethodOpt : "") +
				((queryStringOrNull ?? "").Length > 0 ? "?" + queryStringOrNull : ""));

			if(onResult == null) {
				var ret = DownloadCachableResponse<T> (uri, optCacheContext,
					getMethodOpt, acceptHeaderOpt, timeoutMillisOpt, retryCountOpt, secondsBetweenRetriesOpt, null, responseInspectorOpt);

				if (optCacheContext != null) {
					// caller can check cacheContext.HttpStatusCode
					var result = optCacheContext.HttpStatusCode;
				}
				return ret;
			}

			return DownloadCachableResponse<T> (uri, optCacheContext,
				getMethodOpt, acceptHeaderOpt, timeoutMillisOpt, retryCountOpt, secondsBetweenRetriesOpt,
				new OnCachableResult<T> ((t, cacheContext, ex) =>
				{
					if(ex != null || (cacheContext != null && cacheContext.HttpStatusCode == HttpStatusCode.NotModified)) {
						onResult(t, cacheContext, ex);
					} else {
						// status will be not modified if result comes from the cache
						onResult(t, optCacheContext, ex);
					}
				}), responseInspectorOpt);
		}

		/// <summary>
		/// Is only used by Mobile unit test client.
		/// </summary>
		public IList<T> GetEnumerable<T> (string uriBase, string getMethod, string queryStringOrNull,
			OnResult<IList<T>> onResult = null,
			int? timeoutMillisOpt = null)
		{
			return Get<IList<T>> (uriBase, getMethod, queryStringOrNull,
				onResult: onResult, acceptHeaderOpt: null,
				timeoutMillisOpt: timeoutMillisOpt,
				retryCountOpt: null, secondsBetweenRetriesOpt: null,
				responseInspectorOpt: null);
		}

		public T Post<C, T> (string uriBase, string webMethod, string queryStringOpt, C dataContract,
			OnResult<T> onResult = null,
			int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null, FileInfo responseFileInfo = null)
		{
			return PostOrPut<C, T> (MiviNorWebRequest.HttpPostOrPut.Post, uriBase, webMethod, queryStringOpt, dataContract, onResult,
				timeoutMillisOpt, retryCountOpt, secondsBetweenRetriesOpt, responseFileInfo: responseFileInfo);
		}

		public T Post<T> (string uriBase, string webMethod, string queryStringOrNull, string bodyContent, string contentTypeOpt = null,
			OnResult<T> onResult = null,
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			return PostOrPut<T> (MiviNorWebRequest.HttpPostOrPut.Post, uriBase, webMethod, queryStringOrNull, bodyContent, contentTypeOpt, onResult,
				retryCountOpt, secondsBetweenRetriesOpt
			);
		}

		public T Put<T> (string uriBase, string webMethod, string queryStringOrNull, string bodyContent, string contentTypeOpt = null,
			OnResult<T> onResult = null,
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			return PostOrPut<T> (MiviNorWebRequest.HttpPostOrPut.Put, uriBase, webMethod, queryStringOrNull, bodyContent, contentTypeOpt, onResult,
				retryCountOpt, secondsBetweenRetriesOpt
			);
		}

		/// <summary>
		/// Acceptgzip encoding provides some support for asynhronous operation and provided a cancellation
		/// point
		/// </summary>
		/// <returns>The string.</returns>
		private string DownloadString (Uri uri, bool acceptGzipEncoding,
			int? timeoutMillisOpt = null, Encoding encodingOpt = null,
			string acceptHeaderOpt = null,
			OnPreSendHttpWebRequestCb onPreSendHttpWebRequestCb = null,
			OnResult<string> onResult = null,
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			bool acceptGzipCompression = acceptGzipEncoding;
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression, OnSendHttpWebRequestCb, OnSendWebClientRequestCb,
				timeoutMillisOpt, encodingOpt, retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			return mcwr.DownloadCachableResponse<string> (
				uri,
				cacheContextOpt: null,
				xmlMethodElementOpt: null,
				acceptHeaderOpt: acceptHeaderOpt,
				onCachableResult: AsCachableResult(onResult),
				responseInspectorOpt: null
			);
		}

		T PostOrPut<T> (MiviNorWebRequest.HttpPostOrPut postOrPut,
			string localAbsolutePath,
			string uriBase, string webMethod, string queryParmsOpt,
			bool allowOpenedForWriteInAnotherApp = false, 
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			var fsBodyContent = new FileStream (localAbsolutePath, FileMode.Open, FileAccess.Read,
				allowOpenedForWriteInAnotherApp ? FileShare.ReadWrite : FileShare.Read);

			bool acceptGzipCompression = this.AcceptGzipCompression;
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression, OnSendHttpWebRequestCb, OnSendWebClientRequestCb,
				defaultEncodingOpt: DefaultEncoding,
				retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			return mcwr.PostOrPut<T> (fsBodyContent, postOrPut, new Uri(uriBase), webMethod, queryParmsOpt, null, true);
		}

		/// <summary>
		/// get method can be a simple method name or can include a webMethod-qualified name, usually
		/// for batch requests
		/// </summary>
		T PostOrPut<C, T> (
			MiviNorWebRequest.HttpPostOrPut postOrPut,
			string uriBase, string webMethod, string queryStringOpt,
			C dataContract,
			OnResult<T> onResult = null,
			int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null, FileInfo responseFileInfo = null)
		{
			var dataMemoryStream = SerializeUtil.SerializeToXmlMemoryStreamUsingDataContract (dataContract);

			bool acceptGzipCompression = this.AcceptGzipCompression;
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression, OnSendHttpWebRequestCb, OnSendWebClientRequestCb, timeoutMillisOpt, defaultEncodingOpt: DefaultEncoding,
				retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			return mcwr.PostOrPut<T> (dataMemoryStream, postOrPut, new Uri(uriBase), webMethod,
				queryParmsOpt: queryStringOpt,
				contentTypeOpt: "application/xml", responseFileInfo: responseFileInfo, onResult: onResult);
		}

		/// <summary>
		/// Post or put a body content string to a uri simple, none-xml string types (text, html)
		/// </summary>
		T PostOrPut<T> (
			MiviNorWebRequest.HttpPostOrPut postOrPut,
			string uriBase, string webMethod, string queryStringOrNull,
			string bodyContent, string contentTypeOpt = null,
			OnResult<T> onResult = null,
			int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null)
		{
			var uri = new Uri (uriBase + "/" + webMethod +
				((queryStringOrNull ?? "").Length > 0 ? "?" + queryStringOrNull : ""));

			string xmlMethodElement = webMethod.Contains ("/") ? null : webMethod;

			bool acceptGzipCompression = this.AcceptGzipCompression;
			var mcwr = new MiviNorRetryableWebRequest (
				_remoteExceptionHandler,
				acceptGzipCompression, OnSendHttpWebRequestCb, OnSendWebClientRequestCb, defaultEncodingOpt: DefaultEncoding,
				retryCountOpt: retryCountOpt ?? DefaultRetryCount,
				secondsBetweenRetriesOpt: secondsBetweenRetriesOpt ?? DefaultSecondsBetweenRetries);

			if(onResult == null) {
				var response = mcwr.PostOrPut (postOrPut, uri, bodyContent, contentTypeOpt);
				return ConvertXmlResponse<T> (response, xmlMethodElement);
			}

			mcwr.PostOrPut (postOrPut, uri, bodyContent, contentTypeOpt, (xmlResponse, ex)=>{
				if(ex != null) {
					onResult (default(T), ex);
					return;
				}
				onResult (ConvertXmlResponse<T> (xmlResponse, xmlMethodElement), null);
			});
			return default(T);
		}

		/// <summary>
		/// Simple check that an attribute has a given value
		/// </summary>
		/// <returns><c>true</c>, if attribute value was hased, <c>false</c> otherwise.</returns>
		/// <param name="xelement">Xelement.</param>
		/// <param name="attribute">Attribute.</param>
		/// <param name="value">Value.</param>
		/// <param name="xnamespace">Xnamespace.</param>
		public static bool HasAttributeValue (XElement xelement, string attribute, string value, XNamespace xnamespace = null)
		{
			return xelement.Attributes ().Any (a =>
			{
				if(a.Name.LocalName == attribute) {
					if(           xnamespace == null 
						|| a.Name.Namespace == xnamespace) {
						return a.Value == value;
					}
				}
				return false;
			});
		}

		/// <summary>
		/// Converts the response to the given type. Strong
		/// handling of null types and primitives <br/>
		/// Uses xmlMethodElement to insert data into missing
		/// parent method XML tag for proper deserialization.
		/// </summary>
		private static T ConvertXmlResponse<T> (string xmlResponse, string methodElementOpt = null)
		{
			return new ResponseConverter().Read<T>(xmlResponse, methodElementOpt);
		}

		private static OnCachableResult<T> AsCachableResult<T>(OnResult<T> onResult)
		{
			OnCachableResult<T> onCachableResult = null;
			if (onResult != null) {
				onCachableResult = delegate(T t, ICachedHttpGetContext cacheContext, Exception ex) {
					onResult(t, ex);
				};
			}
			return onCachableResult;
		}
	}
}
