/*
 * Extension helpers over exceptions: walk an inner-exception chain to its end, fold web exceptions
 * into one message with repeats removed, and test whether an exception is a web timeout.
 */
using MiviNor.Common.Core.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace MiviNor.Common.Core.Exceptions
{
    public static class ExceptionExtensions
    {
        public static Exception GetInnermostOrThis(this Exception target)
        {   
            // Follows InnerException links until one is null, so an exception with no inner one
            // returns itself; a null target throws on the first property read.
            var e = target;
            while (e.InnerException != null)
            {
                e = e.InnerException;
            }

            return e; 
        }

        public static string GetString(this IEnumerable<WebException> exceptions)
        {
            //Info about each web exception may be a duplicate... This is annoying in the error messages.
            HashSet<string> webExMsgSet = new HashSet<string>();
            foreach (WebException wex in exceptions)
            {
                // Messages that match in status, text and response URI collapse to one entry;
                // Response may be null, and string.Format then leaves the URI part empty.
                string msg = string.Format("Error: {0} '{1}' from {2}", wex.Status, wex.Message, wex.Response?.ResponseUri);
                if (!webExMsgSet.Contains(msg))
                    webExMsgSet.Add(msg);
            }

            return string.Join("\n\n", webExMsgSet);
        }

        public static bool IsTimeout(this Exception target)
        {
            var isTimeout = false;
            // Only the exception itself is tested, so a timeout WebException held as an
            // InnerException gives false.
            var webEx = target as WebException;
            if (webEx != null)
            {
                isTimeout = webEx.Status == WebExceptionStatus.Timeout;
            }
            
            return isTimeout;
        }
    }
}
