/*
 * Decides whether a failed call may be retried. The answer is true unless the exception is a
 * MiviNor fault that names an expired punchout session, contains an authorization exception, or
 * has the reason text "NoRetry". All three checks run, and any one of them makes the result false.
 */
using System;
using System.Linq;
using System.ServiceModel;
using MiviNor.Interface;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;

namespace MiviNor.Common.DrateDex.Exceptions {
    public static class ExceptionExtensions {
        public static bool CanRetry(this Exception target) {
            var canRetry = true;

            //Check special cases where you can't retry
            var miviNorFault = target as FaultException<IMiviNorFault>;
            if (miviNorFault != null) {
                // Both the type and the reason are matched as strings. The type is the short class
                // name and the reason is the enum member's name, as ExceptionInformation writes
                // them.
                if (miviNorFault.Detail.ExceptionInformationList.Where(info => info.ExceptionType == typeof (MiviNorECommerceException).Name).Any(info => info.Reason == MiviNorECommerceException.Reason.PunchoutSessionHasExpired.ToString())) {
                    canRetry = false;
                }

                //Authorization exception - no need to retry
                if (miviNorFault.Detail.ExceptionInformationList.Any(e => e.ExceptionType == typeof (MiviNorAuthorizationException).Name)) {
                    canRetry = false;
                }

                //If we have a reason and that reason is "NoRetry"
                if (ClientWebServiceExceptionWithReason.Reason.NoRetry.ToString() == new ClientWebServiceExceptionParser(miviNorFault).FirstServerFaultReason) {
                    canRetry = false;
                }

            }

            return canRetry;
        }
    }
}
