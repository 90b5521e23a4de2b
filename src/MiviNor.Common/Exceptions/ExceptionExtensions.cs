/*
 * Extension helpers for deciding how to react to a failed service call. CanRetry checks a typed
 * server fault's exception list by type name and reason text, then builds a
 * ClientWebServiceExceptionParser to read the fault's top-level reason. The other helpers check
 * for a timeout status, find the innermost cause, or join web errors into one distinct summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using MiviNor.Interface;

namespace MiviNor.Common.Exceptions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns true unless the exception is a FaultException of IMiviNorFault whose detail
        /// marks it disabled, unauthorized or NoRetry. Any other exception, and null, count as
        /// retryable.
        /// </summary>
        public static bool CanRetry(this Exception target)
        {
            // Starts true and is only ever cleared, so any one of the three checks is enough to
            // forbid a retry.
            var result = true;

            //This is needed to check for the custom fault reason
            FaultException<IMiviNorFault> faultEx = target as FaultException<IMiviNorFault>;
            if(faultEx != null)
            {
                // Entries are matched by short type name and by the reason's enum member name,
                // because the server sends both as strings built by ExceptionInformation.
                var hasDisabled = faultEx.Detail.ExceptionInformationList
                    .Where((info) => info.ExceptionType == typeof (MiviNorECommerceException).Name)
                    .Any((info) => info.Reason == MiviNorECommerceException.Reason.DisabledOnTheServer.ToString());

                if (hasDisabled) {
                    result = false;
                }

				var hasUnauthorized = faultEx.Detail.ExceptionInformationList
					.Any(e => e.ExceptionType == typeof(MiviNorAuthorizationException).Name);

				if (hasUnauthorized) {
					result = false;
				}

				// FirstServerFaultReason is an empty string when the fault has no reason, so the
				// NoRetry comparison then fails and the result is unchanged.
				var faultParser = new ClientWebServiceExceptionParser(faultEx);
                if(ClientWebServiceExceptionWithReason.Reason.NoRetry.ToString() == faultParser.FirstServerFaultReason) {
                    result = false;
                }
            }

            return result;
        }

        public static bool IsTimeout(this Exception target)
        {
            var result = false;
            // Only the exception itself is checked; a WebException wrapped as an inner exception
            // gives false.
            if(target is WebException)
            {
                result = ((WebException)target).Status == WebExceptionStatus.Timeout;
            }

            return result;
        }

        public static Exception GetInnermostOrThis(this Exception target)
        {
            Exception result = target;
            while (result.InnerException != null)
            {
                result = result.InnerException;
            }
            return result;
        }

        public static string GetString(this IEnumerable<WebException> exceptions)
        {
            var hs = new HashSet<string>();
            foreach (var exception in exceptions)
            {
                var responseString = string.Format("Error: {0} '{1}' from {2}", exception.Status, exception.Message, exception.Response != null ? exception.Response.ResponseUri : null);
                // Identical lines, such as two timeouts from the same URI, appear only once in the
                // joined text.
                if (!hs.Contains(responseString))
                    hs.Add(responseString);
            }
            return string.Join("\n\n", hs);
        }
    }
}
