using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.ServiceModel;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Interface;

namespace MiviNor.Client.Services
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Any exception may be retried except in four cases: a thread abort or interrupt, or a
        /// service fault whose detail lists an e-commerce operation failure, an authorization
        /// exception, or a first fault reason of "NoRetry".
        /// </summary>
        public static bool CanRetry(this Exception target)
        {
            if (target is ThreadAbortException || target is ThreadInterruptedException)
            {
                return false;
            }

            bool canRetry = true;
            FaultException<IMiviNorFault> miviNorFaultError = target as FaultException<IMiviNorFault>;

            if (miviNorFaultError != null)
            {
                // If we get a ECommerceException with some specific reasons, the client won't re-try and will show the message returned by the server to the user
                bool eCommerceExceptionNoRetry = miviNorFaultError.Detail.ExceptionInformationList.Where(info => info.ExceptionType == typeof(MiviNorECommerceException).Name &&
                                                                info.Reason == MiviNorECommerceException.Reason.ECommerceOperationFailure.ToString()).Any();
                if (eCommerceExceptionNoRetry)
                {
                    // We don't retry
                    canRetry = false;
                }

                // If we get a MiviNorAuthorizationException, the client won't re-try
                bool unauthorizedException = miviNorFaultError.Detail.ExceptionInformationList.Any(e => e.ExceptionType == typeof(MiviNorAuthorizationException).Name);
                if (unauthorizedException)
                {
                    // We don't retry
                    canRetry = false;
                }


                // If we get this reason in the message from the server, then don't retry.
                ClientWebServiceExceptionParser exceptionParser = new ClientWebServiceExceptionParser(miviNorFaultError);
                // This is an exact, case-sensitive match. With the literal first, a null reason
                // simply compares false.
                if ("NoRetry" == exceptionParser.FirstServerFaultReason)
                {
                    // We don't retry
                    canRetry = false;
                }
            }

            return canRetry;
        }

        /// <summary>
        /// True only for a WebException with Timeout status. Any other type gives false, even one
        /// wrapping such an exception.
        /// </summary>
        public static bool IsTimeout(this Exception target)
        {
            bool timeout = false;
            WebException webException = target as WebException;

            if (webException != null)
            {
                timeout = webException.Status == WebExceptionStatus.Timeout;
            }

            return timeout;
        }
    }
}
