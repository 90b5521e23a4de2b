/*
 * Builds one text from an exception and all of its inner exceptions, optionally with stack traces.
 * MiviNor faults add a block listing their server-side exception information.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using MiviNor.Interface;
using MiviNor.Common.Core;

namespace MiviNor.Common.DrateDex.Exceptions {
    public class ExceptionUtil {
        public static string ExpandedMessage(Exception exception, bool includeStackTrace = false, bool? useFullExceptionName = false) {
            var sb = new StringBuilder();
            // Walks down the InnerException chain. Only the first exception gets no "Caused by"
            // prefix. For example, with the default arguments, an ArgumentException("a") wrapping
            // an IOException("b") gives "ArgumentException:  a", a line break, then "Caused by
            // Inner Exception: IOException:  b".
            for (var ex = exception; ex != null; ex = ex.InnerException) {
                List<Exception> exceptionsToAppend;
                // An aggregate gets its own header line. Each exception in InnerExceptions is then
                // written with the inner-exception prefix, because none of them is the top
                // exception.
                if (ex is AggregateException) {
                    // With stack traces there is an extra blank line, which keeps the sections
                    // apart.
                    if (includeStackTrace) 
                        sb.AppendLine();
                    sb.AppendLine();
                    sb.Append("Caused by Aggregate Exception: ");
                    AppendExceptionMessageAndStackTraceNoInners(sb, ex, includeStackTrace, useFullExceptionName);
                    exceptionsToAppend = ((AggregateException)ex).InnerExceptions.ToList();
                }
                else {
                    exceptionsToAppend = new List<Exception> { ex };
                }

                foreach (var exceptionToAppend in exceptionsToAppend) {
                    if (exceptionToAppend != exception) {
                        if (includeStackTrace) 
                            sb.AppendLine();
                        sb.AppendLine();
                        sb.Append("Caused by Inner Exception: ");
                    }
                    AppendExceptionMessageAndStackTraceNoInners(sb, exceptionToAppend, includeStackTrace, useFullExceptionName);
                }
            }

            return sb.ToString();
        }

        private static void AppendExceptionMessageAndStackTraceNoInners(StringBuilder sb, Exception ex, bool includeStackTrace, bool? useFullExceptionName) {
            // null leaves out the type name, true writes the full type name, and false, the
            // default, writes the short name.
            if (useFullExceptionName.HasValue) 
                sb.Append((useFullExceptionName == true ? ex.GetType().ToString() : ex.GetType().Name) + ":  ");
            sb.Append(ex.Message);
            var faultException = ex as FaultException<IMiviNorFault>;
            if (faultException != null) {
                sb.AppendLine("MiviNorFault (Server Side):");
                sb.AppendLine("----------------------------------------------------------------------------------");
                sb.AppendLine("Uri:  " + faultException.Detail.Uri);
                sb.AppendLine("EndUserMessage:  " + faultException.Detail.EndUserMessage);
                // Each server-side entry writes Reason and ReasonDetails only when they are
                // non-empty. Its stack trace is written only when includeStackTrace is set.
                foreach (var info in faultException.Detail.ExceptionInformationList.DenullOpt()) {
                    sb.AppendLine("Type:  " + info.ExceptionType);
                    sb.AppendLine("ArgumentName:  " + info.ArgumentName);
                    sb.AppendLine("EndUserMessage:  " + info.EndUserMessage);
                    sb.AppendLine("Message:  " + info.ExceptionMessage);
                    if (!string.IsNullOrEmpty(info.Reason))
                    {
                        sb.AppendLine("Reason:  " + info.Reason);
                    }
                    if (!string.IsNullOrEmpty(info.ReasonDetails))
                    {
                        sb.AppendLine("ReasonDetails:  " + info.ReasonDetails);
                    }
                    if (includeStackTrace) 
                        sb.AppendLine("StackTrace:  " + info.ExceptionStackTrace);
                }
                sb.AppendLine("----------------------------------------------------------------------------------");
            }

            if (includeStackTrace) {
                sb.Append("\nStack Trace:  ");
                sb.AppendLine(ex.StackTrace);
            }
        }
    }
}
