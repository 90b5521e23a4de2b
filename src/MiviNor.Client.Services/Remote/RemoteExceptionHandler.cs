/*
 * Wraps web calls in two layers used by MiviNorWebRequest, which nests the 304 handler inside the
 * fault handler. TryCatchExtractNotModified304s hands a 304 Not Modified response to the cache
 * context and returns a default result instead of failing. TryCatchExtractAndRethrowFaults
 * converts a WebException into a fault or enhanced exception and, before rethrowing, tells the
 * WebAccessor when the session has expired or ended. Because of the nesting, a handled 304 never
 * reaches fault conversion.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.ServiceModel;

using MiviNor.Common.Core;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Turns web failures into fault or client exceptions and reports ended or expired sessions to
    /// the WebAccessor.
    /// </summary>
    public class RemoteExceptionHandler
    {
        private WebAccessor _webAccessor;
        public RemoteExceptionHandler(WebAccessor webaccessor)
        {
            _webAccessor = webaccessor;
        }




        [DebuggerStepThrough]
        public T TryCatchExtractNotModified304s<T>(ICachedHttpGetContext cacheContext, Func<T> doWebRequest)
        {
            try
            {
                var ret = doWebRequest();
                if (cacheContext != null)
                {
                    // With a cache context only HttpResponseMessage results are accepted. Any
                    // other type throws.
                    if (ret is HttpResponseMessage)
                        cacheContext.OnHttpResponse((ret as HttpResponseMessage).ToIWebResponse());
                    else
                        throw new ClientException("Unrecognized generic type " + ret.GetType().Name + ".");
                }
                return ret;
            }
            catch (Exception exc)
            {
                if (cacheContext != null)
                {
                    // The response is taken from a WebException first, then from an inner
                    // MobileWebException, so either kind of transport failure can report a 304.
                    var httpWebResp = (exc as WebException)?.Response as HttpWebResponse;

                    IWebResponse webRespOpt = httpWebResp != null ? new WebResponseWrapper(httpWebResp) : null;

                    if (webRespOpt == null && exc.InnerException is MobileWebException)
                        webRespOpt = (exc.InnerException as MobileWebException).Response;

                    if (webRespOpt != null)
                    {
                        // Any status other than 304 rethrows the original exception unchanged,
                        // after closing the HttpWebResponse if one was held.
                        if (webRespOpt.StatusCode != HttpStatusCode.NotModified)
                        {
                            if (httpWebResp != null)
                                httpWebResp.Close();
                            throw;
                        }

                        // The 304 goes to the cache context and default(T) is returned. For
                        // HttpResponseMessage that is null, which callers read as a cache hit.
                        cacheContext.OnHttpResponse(webRespOpt);
                        if (httpWebResp != null)
                            httpWebResp.Close();
                        return default(T);
                    }
                }
                // Without a cache context, or when the exception carries no response, nothing is
                // handled here and the exception propagates.
                throw;
            }
        }

        /// <summary>
        /// Only WebException is caught. Any other exception passes through untouched and skips
        /// session handling.
        /// </summary>
        public T TryCatchExtractAndRethrowFaults<T>(Func<T> doWebRequest)
        {
            try
            {
                return doWebRequest();
            }
            catch (WebException wexc)
            {
                var exc = FaultUtil.ConvertWebExceptionIntoFaultOrEnhancedWebException(wexc);

                var faultEx = exc as FaultException;
                // Session handling runs before rethrowing, so OnSessionEndedOrExpired fires even
                // though the caller still gets the exception.
                HandleFaultExceptions(exc);

                // A converted FaultException or a different converted exception replaces the
                // WebException. If conversion returned the same object, a bare throw keeps its
                // original stack trace.
                if (faultEx != null)
                    throw faultEx;
                else if (exc != wexc)
                    throw exc;
                else
                    throw;
            }
        }

        /// <summary>
        /// Returns true whenever a session reason was parsed, even one that triggers no
        /// notification.
        /// </summary>
        private bool HandleFaultExceptions(Exception exception)
        {
            var helper = new MiviNor.Common.DrateDex.Exceptions.ClientWebServiceExceptionParser(exception);

            MiviNor.Common.Core.Exceptions.MiviNorWebSessionException.Reason? rsn = helper.MiviNorWebSessionExceptionReason;
            if (rsn != null)
            {
                switch (rsn)
                {
                    case MiviNor.Common.Core.Exceptions.MiviNorWebSessionException.Reason.SessionExpired:
                    case MiviNor.Common.Core.Exceptions.MiviNorWebSessionException.Reason.SessionEnded:
                        // The callback is checked on each call, so a WebAccessor with no handler
                        // simply ignores ended or expired sessions.
                        if (_webAccessor.OnSessionEndedOrExpired != null)
                            _webAccessor.OnSessionEndedOrExpired();
                        break;
                }
                return true;
            }

            return false;
        }

    }
}
