using MiviNor.Enumerations.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// Guard and search helpers for exception graphs that may contain AggregateException.
    /// </summary>
    public class ExceptionUtil
    {
        /// <summary>
        /// Represents a constructor for an exception.
        /// </summary>
        /// <returns> a new exception.</returns>
        public delegate BaseException ConstructorDelegate();

        /// <summary>
        /// Throws an exception of type returned by ctor, if the given object is null;
        /// </summary>
        /// <param name="objectToCheck"> the object to check for null</param>
        /// <param name="ctor"> the exception constructor delegate that should be invoked if the object is null</param>
        public static void ThrowIfNull(object objectToCheck, ConstructorDelegate ctor)
        {
            if (objectToCheck == null)
            {
                ThrowException(ctor);
            }
        }

        /// <summary>
        /// Throws an exception of type returned by ctor, if the given object is 0 or negative;
        /// </summary>
        /// <param name="dataToCheck"> the object to check for 0 or negative</param>
        /// <param name="ctor"> the exception constructor delegate that should be invoked if the object is 0 or negative</param>
        public static void ThrowIfZeroOrNegative(long dataToCheck, ConstructorDelegate ctor)
        {
            if (dataToCheck <= 0)
            {
                ThrowException(ctor);
            }
        }

        /// <summary>
        /// Throws an exception of the type returned by the constructor.
        /// </summary>
        /// <param name="ctor"> the constructor</param>
        public static void ThrowException(ConstructorDelegate ctor)
        {
            // The exception is built only when the check fails, so the delegate costs nothing on
            // the success path.
            throw ctor();
        }

        /// <summary>
        /// Throws an exception of type returned by ctor, if the given string is null or empty;
        /// </summary>
        /// <param name="ctor"> the exception constructor delegate that should be invoked if the string is null or empty</param>
        /// <param name="dataToCheck"> the string to check for null or empty</param>
        public static void ThrowIfEmptyOrNull(string dataToCheck, ConstructorDelegate ctor)
        {
            if (string.IsNullOrEmpty(dataToCheck))
            {
                ThrowException(ctor);
            }
        }

        /// <summary>
        /// Throws if the given required argument is null or empty.
        /// </summary>
        public static void ThrowIfArgIsNullOrEmpty(string argumentValue, string argumentName)
        {
            // An empty string also raises ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(argumentValue))
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Throws if the given required argument is zero or negative.
        /// </summary>
        public static void ThrowIfArgIsNonPositive(long argumentValue, string argumentName)
        {
            // Zero fails the same way as negative values.
            if (argumentValue <= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, "The argument is required and must be greater than zero.");
            }
        }

        /// <summary>
        /// Extract the status code from the supplied exception.
        /// This can be null if the exception or inner exceptions do not return a HttpStatusCode.  
        /// Exceptions that can return a status code include: WebException
        /// </summary>
        public static HttpStatusCode? ExtractExceptionWebResponseStatusCode(Exception exception)
        {
            // Returns null when no WebException is found, when it has no response, or when the
            // response is not HTTP, as with a timeout before any reply.
            var webEx = ExtractException<WebException>(exception);
            if (webEx != null && webEx.Response != null)
            {
                var httpResponse = webEx.Response as HttpWebResponse;
                if (httpResponse != null)
                {
                    return httpResponse.StatusCode;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first exception of the specified type.
        /// This results in a depth-first search. Since the InnerException property does not return multiple inner exceptions, callers 
        /// should only expect one inner exception for the non-aggregate exceptions with each set of aggregate exceptions of this type.
        /// </summary>
        public static T ExtractException<T>(Exception exception)
            where T : Exception
        {
            // Walks InnerException; at each AggregateException it first searches every inner
            // exception recursively. The outer exception wins over its inners, and the first match
            // ends the search.
            T result = null;
            var currentException = exception;
            while (currentException != null && result == null)
            {
                result = currentException as T;
                if (result == null && currentException is AggregateException)
                {
                    foreach (var aggregateEx in ((AggregateException)currentException).InnerExceptions)
                    {
                        result = ExtractException<T>(aggregateEx);
                        if (result != null)
                            break;
                    }
                }
                // After a search of the aggregate's inners finds nothing, the walk goes on to
                // InnerException, which is again the first aggregate inner, so that branch is
                // searched twice.
                currentException = currentException.InnerException;
            }
            return result;
        }

        /// <summary>
        /// Same search as above, but a match of type T counts only if the predicate accepts it; a
        /// null predicate accepts all.
        /// </summary>
        public static T ExtractException<T>(Exception exception, Predicate<T> predicateOpt)
            where T : Exception
        {
            T result = null;
            var currentException = exception;
            while (currentException != null && result == null)
            {
                result = currentException as T;
                if (result != null && predicateOpt != null && !predicateOpt(result))
                {
                    result = null;
                }

                if (result == null && currentException is AggregateException)
                {
                    foreach (var aggregateEx in ((AggregateException)currentException).InnerExceptions)
                    {
                        result = ExtractException<T>(aggregateEx, predicateOpt);
                        if (result != null)
                            break;
                    }
                }
                currentException = currentException.InnerException;
            }
            return result;
        }

        /// <summary>
        /// Extracts all inner exceptions matching the given predicate, regardless of container type (aggregate or not)
        /// </summary>
        /// <typeparam name="T">the exception type to find within the innerException graph</typeparam>
        /// <param name="exception">the base exception instance to start looking through for an exception</param>
        /// <param name="predicate">the predicate with which to find if a given exception instance matches</param>
        /// <returns>a list of all matching exceptions</returns>
        public static List<T> ExtractExceptions<T>(Exception exception, Predicate<T> predicate) where T : Exception
        {
            // Unlike ExtractException, this collects every match, and the predicate is required.
            if (predicate == null) throw new ArgumentNullException("predicate");

            var foundExceptions = new List<T>();

            // Uses an explicit stack instead of recursion, so deep chains cannot overflow the call
            // stack. A null exception gives an empty list.
            var exceptionStack = new Stack<Exception>();
            if (exception != null) exceptionStack.Push(exception);

            while (exceptionStack.Any())
            {
                var currentException = exceptionStack.Pop();

                //handles all exceptions, aggregated or not.
                var typedException = currentException as T;
                if (typedException != null && predicate(typedException))
                    foundExceptions.Add(typedException);

                var aggregateException = currentException as AggregateException;
                //handle aggregate exceptions specially
                if (aggregateException != null && aggregateException.InnerExceptions != null)
                {
                    // Pushed in order, so they are popped in reverse; the result order is not the
                    // order of InnerExceptions.
                    foreach (var ex in aggregateException.InnerExceptions) exceptionStack.Push(ex);
                }
                else if (currentException.InnerException != null)
                {
                    //push the next item to process
                    exceptionStack.Push(currentException.InnerException);
                }
            }

            return foundExceptions;
        }

        /// <summary>
        /// Expands the exception's message by including all inner exceptions
        /// </summary>
        /// <param name="exception">the exception to expand</param>
        /// <param name="includeStackTrace">Whether to also include the stack trace in the expanded message.</param>
        public static string ExpandedMessage(Exception exception, bool includeStackTrace = false)
        {
            // Writes the whole chain outermost first; each aggregate gets a header and then one
            // entry per inner exception.
            var sb = new StringBuilder();
            var currentException = exception;
            while (currentException != null)
            {
                List<Exception> exceptions;
                if (currentException is AggregateException)
                {
                    if (includeStackTrace)
                        sb.AppendLine();
                    sb.AppendLine();
                    sb.Append("Caused by Aggregate Exception: ");

                    AppendExceptionMessageAndStackTraceNoInners(sb, currentException, includeStackTrace);
                    exceptions = ((AggregateException)currentException).InnerExceptions.ToList();
                }
                else
                {
                    exceptions = new List<Exception> { currentException };
                }

                foreach (var ex in exceptions)
                {
                    // The top exception gets no "Caused by" prefix; every later entry does.
                    if (ex != exception)
                    {
                        if (includeStackTrace)
                            sb.AppendLine();
                        sb.AppendLine();
                        sb.Append("Caused by Inner Exception: ");
                    }
                    AppendExceptionMessageAndStackTraceNoInners(sb, ex, includeStackTrace);

                }
                // For an aggregate, the next step goes to its first inner exception, which the
                // loop above has already written, so that entry appears twice.
                currentException = currentException.InnerException;
            }

            return sb.ToString();
        }


        private static void AppendExceptionMessageAndStackTraceNoInners(StringBuilder sb, Exception ex, bool includeStackTrace = false)
        {
            sb.Append(ex.GetType() + ":  ");
            sb.Append(ex.Message);
            // For a server fault, adds the fault detail and each exception entry sent by the
            // server; the server stack traces appear only when includeStackTrace is set.
            var miviNorServerFault = ex as FaultException<Interface.IMiviNorFault>;
            if (miviNorServerFault != null)
            {
                sb.AppendLine("MiviNorFault (Server Side):");
                sb.AppendLine("----------------------------------------------------------------------------------");
                // Detail is used without a null check; a fault without detail throws here.
                sb.AppendLine("Uri:  " + miviNorServerFault.Detail.Uri);
                sb.AppendLine("EndUserMessage:  " + miviNorServerFault.Detail.EndUserMessage);

                if (miviNorServerFault.Detail.ExceptionInformationList != null)
                {
                    foreach (var info in miviNorServerFault.Detail.ExceptionInformationList)
                    {
                        sb.AppendLine("Type:  " + info.ExceptionType);
                        sb.AppendLine("ArgumentName:  " + info.ArgumentName);
                        sb.AppendLine("EndUserMessage:  " + info.EndUserMessage);
                        sb.AppendLine("Message:  " + info.ExceptionMessage);
                        if (!string.IsNullOrEmpty(info.Reason))
                        {
                            sb.AppendLine("Reason:  " + info.Reason);
                        }
                        if (includeStackTrace)
                        {
                            sb.AppendLine("StackTrace:  " + info.ExceptionStackTrace);
                        }
                    }
                }
                sb.AppendLine("----------------------------------------------------------------------------------");

            }
            if (includeStackTrace)
            {
                sb.Append("\nStack Trace:  ");
                sb.AppendLine(ex.StackTrace);
            }
        }
    }
}
