/*
 * Wraps the base class's synchronous download, post/put and delete calls in a retry loop. Each
 * override calls the base directly when a result callback is given. Otherwise it passes a closure
 * that calls the base to RetrySynchronously. That loop makes up to 1 + RetryCount attempts,
 * sleeping between them, and rethrows at once on certain HTTP status codes. It stops early on
 * version errors, non-retryable errors, or a timeout that cannot be raised, then throws one
 * exception wrapping every collected failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MiviNor.Client.Services;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex.Exceptions;

namespace MiviNor.Client.Services.Remote
{
	/// <summary>
	/// Synchronous web request with retry logic.
	/// </summary>
	public class MiviNorRetryableWebRequest : MiviNorWebRequest
	{
		public int RetryCount { get; set; }
		public int SecondsBetweenRetries { get; set; }

		public MiviNorRetryableWebRequest(RemoteExceptionHandler remoteExceptionHandler,
			bool acceptGzipEncoding = true,
			OnPreSendHttpWebRequestCb onPreSendHttpWebRequestCb = null,
			OnPreSendWebClientRequestCb onPreSendWebClientRequestCb = null,
			int? timeoutMillisOpt = null,
			Encoding defaultEncodingOpt = null,
			int retryCountOpt = 0,
			int secondsBetweenRetriesOpt = 10)
			: base(remoteExceptionHandler, acceptGzipEncoding, onPreSendHttpWebRequestCb, onPreSendWebClientRequestCb, timeoutMillisOpt,
			defaultEncodingOpt)
		{
			// Allows 0 to 10 retries, so at most 11 attempts.
			if (retryCountOpt < 0 || retryCountOpt > 10)
				throw new ArgumentOutOfRangeException("retryCountOpt");

			// The delay between attempts is limited to 0 to 100 seconds.
			if (secondsBetweenRetriesOpt < 0 || secondsBetweenRetriesOpt > 100)
				throw new ArgumentOutOfRangeException("secondsBetweenRetriesOpt");

			this.RetryCount = retryCountOpt;
			this.SecondsBetweenRetries = secondsBetweenRetriesOpt;
		}

		public override T DownloadCachableResponse<T>(Uri uri,
			ICachedHttpGetContext cacheContextOpt = null,
			string xmlMethodElementOpt = null,
			FileInfo fileInfoOpt = null,
			string acceptHeaderOpt = null,
			OnCachableResult<T> onCachableResult = null,
			Action<IWebResponse> responseInspectorOpt = null)
		{
			// A callback bypasses the retry loop entirely.
			if (onCachableResult != null)
				return base.DownloadCachableResponse(uri, cacheContextOpt, xmlMethodElementOpt, fileInfoOpt, acceptHeaderOpt,
					onCachableResult, responseInspectorOpt);

			return RetrySynchronously(uri, () => base.DownloadCachableResponse(uri, cacheContextOpt, xmlMethodElementOpt,
				fileInfoOpt, acceptHeaderOpt, onCachableResult, responseInspectorOpt));
		}

		public override T PostOrPut<T>(Stream stream, HttpPostOrPut postOrPut, Uri uriBase, string webMethod,
			string queryParmsOpt = null, string contentTypeOpt = null, bool disposeStream = true, FileInfo responseFileInfo = null,
			OnResult<T> onResult = null)
		{
			if (onResult != null)
				return base.PostOrPut(stream, postOrPut, uriBase, webMethod, queryParmsOpt, contentTypeOpt, disposeStream, responseFileInfo,
					onResult);

			try
			{
				// Records where the body starts so a retry can resend it from the same point. A
				// non-seekable stream gets 0, which is never used to rewind.
				var startPosition = stream.CanSeek ? stream.Position : 0L;
				var firstAttempt = true;
				return RetrySynchronously(uriBase, () =>
				{
					// Applies only to retries: a seekable stream that has moved is rewound, and a
					// non-seekable stream throws because its body cannot be resent.
					if (!firstAttempt && (!stream.CanSeek || startPosition != stream.Position))
					{
						if (!stream.CanSeek)
							throw new ArgumentOutOfRangeException("stream", "Stream must be seekable for use with retry logic.");

						stream.Position = startPosition;
					}
					firstAttempt = false;
					// Passes false for disposal so the stream stays open between attempts. The
					// finally block disposes it once.
					return base.PostOrPut<T>(stream, postOrPut, uriBase, webMethod, queryParmsOpt, contentTypeOpt, false, responseFileInfo);
				});
			}
			finally
			{
				// Runs after the last attempt, whether it returned or threw.
				if (disposeStream)
					stream.Dispose();
			}
		}

		public override string PostOrPut(HttpPostOrPut postOrPut, Uri uri, string bodyTextOpt = null,
			string contentTypeOpt = null, OnResult<string> onResult = null)
		{
			if (onResult != null)
				return base.PostOrPut(postOrPut, uri, bodyTextOpt, contentTypeOpt, onResult);

			return RetrySynchronously(uri, () => base.PostOrPut(postOrPut, uri, bodyTextOpt, contentTypeOpt, onResult));
		}

		public override T Delete<T>(Uri uri, string webMethod, string queryParmsOpt = null, OnResult<T> onResult = null)
		{
			if (onResult != null)
				return base.Delete(uri, webMethod, queryParmsOpt, onResult);

			return RetrySynchronously(uri, () => base.Delete(uri, webMethod, queryParmsOpt, onResult));
		}

		private T RetrySynchronously<T>(Uri uriThatWillBeTrimmed, Func<T> function)
		{
			// Drops the query and fragment, so the error message names only the scheme, user info,
			// host, port and path.
			var url = uriThatWillBeTrimmed.GetComponents(UriComponents.Scheme | UriComponents.UserInfo | UriComponents.Host | UriComponents.Port | UriComponents.Path, UriFormat.UriEscaped);
			List<Exception> exceptionList = null;
			// Example: RetryCount 2 with SecondsBetweenRetries 10 gives 3 attempts, with a 10000
			// ms sleep before the second and third.
			var count = 1 + RetryCount;
			var millis = 1000 * SecondsBetweenRetries;
			int attempt;
			for (attempt = 0; attempt < count; attempt++)
			{
				try
				{
					// The first attempt runs without delay.
					if (attempt != 0)
						Thread.Sleep(millis);

					return function();
				}
				catch (Exception e)
				{
					//Do not retry if file does not exist.
					if (e.ExtractExceptionWebResponseStatusCode() == HttpStatusCode.NotFound ||
						e.ExtractExceptionWebResponseStatusCode() == HttpStatusCode.NotModified ||
						e.ExtractExceptionWebResponseStatusCode() == HttpStatusCode.GatewayTimeout ||
						e.ExtractExceptionWebResponseStatusCode() == HttpStatusCode.Unauthorized ||
						e.ExtractExceptionWebResponseStatusCode() == HttpStatusCode.Forbidden)
						throw;

					// Collects every failure that is not rethrown, for the aggregate in the final
					// exception.
					if (exceptionList == null)
						exceptionList = new List<Exception>();

					exceptionList.Add(e);
					var reason = new ClientWebServiceExceptionParser(e).MiviNorWebSessionExceptionReason;
					// These reasons end the loop with no further attempts.
					if (reason == MiviNorWebSessionException.Reason.WebMethodDepreciated ||
						reason == MiviNorWebSessionException.Reason.WrongVersion)
						break;

					if (!e.CanRetry())
						break;

					// A timeout is retried only when IncreaseOptTimeout returns true.
					if (e.IsTimeout() && !IncreaseOptTimeout())
						break;

					continue;
				}
			}

			// attempt equals count when every attempt ran. After a break it holds the failing
			// attempt's index, and 0 is reported as 1.
			throw new ClientWebServiceException(
				string.Format("Web method {0} failed after {1} attempt(s).", url, attempt == 0 ? 1 : attempt),
				new AggregateException(exceptionList), url);
		}
	}
}
