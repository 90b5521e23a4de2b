/*
 * Guard and diagnostic helpers for exceptions. The Throw* guards take a delegate, so the exception
 * is only constructed when a check fails, while the ThrowIfArg* guards throw standard argument
 * exceptions directly. The Extract* methods search an exception's InnerException chain and descend
 * into AggregateException.InnerExceptions to find exceptions of a given type. ExpandedMessage
 * flattens the same tree into readable text, and writes each node through
 * AppendExceptionMessageAndStackTraceNoInners.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
#endregion

namespace MiviNor.Common.Core.Exceptions
{
	public class ExceptionUtil
	{
		public delegate BaseException ConstructorDelegate();



		/// <summary>
		/// Throws whatever ctor builds when the object is null; the delegate is not invoked
		/// otherwise.
		/// </summary>
		public static void ThrowIfNull(object objectToCheck, ConstructorDelegate ctor)
		{
			if (objectToCheck == null)
			{
				ThrowException(ctor);
			}
		}

		public static void ThrowIfZeroOrNegative(long dataToCheck, ConstructorDelegate ctor)
		{
			if (dataToCheck <= 0)
			{
				ThrowException(ctor);
			}
		}

		/// <summary>
		/// Throws the delegate's result, so a ctor that returns null makes the throw raise
		/// NullReferenceException instead.
		/// </summary>
		public static void ThrowException(ConstructorDelegate ctor)
		{
			throw ctor();
		}

		public static void ThrowIfEmptyOrNull(string dataToCheck, ConstructorDelegate ctor)
		{
			if (string.IsNullOrEmpty(dataToCheck))
			{
				ThrowException(ctor);
			}
		}

		/// <summary>
		/// Both null and empty strings raise ArgumentNullException carrying only the argument name.
		/// </summary>
		public static void ThrowIfArgIsNullOrEmpty(string argumentValue, string argumentName)
		{
			if (string.IsNullOrEmpty(argumentValue))
			{
				throw new ArgumentNullException(argumentName);
			}
		}

		/// <summary>
		/// Zero counts as invalid, so only values of 1 or more pass.
		/// </summary>
		public static void ThrowIfArgIsNonPositive(long argumentValue, string argumentName)
		{
			if (argumentValue <= 0)
			{
				throw new ArgumentOutOfRangeException(argumentName,
					"The argument is required and must be greater than zero.");
			}
		}

		/// <summary>
		/// Returns the HTTP status of the first WebException found anywhere in the tree, or null
		/// when none exists, it has no response, or the response is not an HttpWebResponse.
		/// </summary>
		public static HttpStatusCode? ExtractExceptionWebResponseStatusCode(Exception exception)
		{
			WebException webException = ExtractException<WebException>(exception);
			if (webException != null && webException.Response != null)
			{
				var httpWebResponse = webException.Response as HttpWebResponse;
				if (httpWebResponse != null)
				{
					return httpWebResponse.StatusCode;
				}
			}
			return null;
		}

		public static T ExtractException<T>(Exception exception) where T : Exception
		{
			T found = null;
			// Walks down the InnerException chain and stops at the first match, so the outermost
			// match wins.
			for (Exception ex = exception; ex != null && found == null; ex = ex.InnerException)
			{
				found = ex as T;
				// For an aggregate, each inner exception is searched in order before moving on;
				// the first branch that yields a match ends the search.
				if ((found == null) && (ex is AggregateException))
				{
					foreach (Exception innerEx in (ex as AggregateException).InnerExceptions)
					{
						found = ExtractException<T>(innerEx);
						if (found != null)
						{
							break;
						}
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Same search as above, but a type match is kept only if the predicate accepts it; a null
		/// predicate accepts every match.
		/// </summary>
		public static T ExtractException<T>(Exception exception, Predicate<T> predicateOpt) where T : Exception
		{
			T found = null;
			for (Exception ex = exception; ex != null && found == null; ex = ex.InnerException)
			{
				found = ex as T;
				if ((found != null) && (predicateOpt != null))
				{
					if (!predicateOpt(found))
					{
						found = null;
					}
				}
				if ((found == null) && (ex is AggregateException))
				{
					foreach (Exception innerEx in (ex as AggregateException).InnerExceptions)
					{
						found = ExtractException<T>(innerEx, predicateOpt);
						if (found != null)
						{
							break;
						}
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Extract all instances of exceptions of a certain type from the Exception tree.
		/// </summary>
		/// <typeparam name="T">The type of exception to extract.  This is a required generic parameter.</typeparam>
		/// <param name="exception">The exception to extract from.  Can be null.</param>
		/// <param name="predicate">A predicate to match if a given exception should be extracted.  Required.</param>
		/// <returns>A list of exceptions found.  Any exception in the tree that matches T, and evaluates to true for
		/// the predicate will be included in the results.  If nothing in the tree is matched, an empty list will be returned.
		/// The InnerExceptions property of an AggregateException is also checked.</returns>
		/// <remarks>This will traverse all InnerExceptions and InnerExceptions properties of AggregateExceptions.</remarks>
		public static List<T> ExtractExceptions<T>(Exception exception, Predicate<T> predicate) where T : Exception
		{
			if (predicate == null)
			{
				throw new ArgumentNullException("predicate");
			}

			List<T> matchingExceptions = new List<T>();
			Stack<Exception> exceptionsToLookAt = new Stack<Exception>();
			if (exception != null)
			{
				exceptionsToLookAt.Push(exception);
			}

			// Depth-first walk on an explicit stack. Aggregate children are pushed in order and
			// popped in reverse, so later inner exceptions are visited first.
			while (exceptionsToLookAt.Any())
			{
				Exception curException = exceptionsToLookAt.Pop();
				var typedCurException = curException as T;
				if (typedCurException != null && predicate(typedCurException))
				{
					matchingExceptions.Add(typedCurException);
				}

				// An aggregate contributes its InnerExceptions list instead of its single
				// InnerException property.
				var aggException = curException as AggregateException;
				if (aggException != null && aggException.InnerExceptions != null)
				{
					foreach (Exception ex in aggException.InnerExceptions)
					{
						exceptionsToLookAt.Push(ex);
					}
				}
				else if (curException.InnerException != null)
				{
					exceptionsToLookAt.Push(curException.InnerException);
				}
			}

			return matchingExceptions;
		}


		/// <summary>
		/// Writes the outer exception with no prefix and prefixes each deeper one with "Caused by
		/// Inner Exception:". An aggregate writes its own line first, then each of its inner
		/// exceptions without their own inners. The loop then continues with ex.InnerException.
		/// useFullExceptionName chooses the type label: null writes none, true writes the full type
		/// name and false writes the short name.
		/// </summary>
		public static string ExpandedMessage(Exception exception,
			bool includeStackTrace = false,
			bool? useFullExceptionName = false)
		{
			var strBuilder = new StringBuilder();
			for (var ex = exception; ex != null; ex = ex.InnerException)
			{
				IList<Exception> exes;
				var aggException = ex as AggregateException;
				if (aggException != null)
				{
					// With stack traces on, an extra blank line separates the bulky entries.
					if (includeStackTrace)
					{
						strBuilder.AppendLine();
					}

					strBuilder.AppendLine();
					strBuilder.Append("Caused by Aggregate Exception: ");
					AppendExceptionMessageAndStackTraceNoInners(strBuilder, aggException, includeStackTrace, useFullExceptionName);
					exes = aggException.InnerExceptions.ToList();
				}
				else
				{
					exes = new List<Exception> { ex };
				}

				foreach (Exception innerEx in exes)
				{
					// Only the top-level exception skips the "Caused by" header.
					if (innerEx != exception)
					{
						if (includeStackTrace)
						{
							strBuilder.AppendLine();
						}

						strBuilder.AppendLine();
						strBuilder.Append("Caused by Inner Exception: ");
					}
					AppendExceptionMessageAndStackTraceNoInners(strBuilder, innerEx, includeStackTrace, useFullExceptionName);
				}

			}

			return strBuilder.ToString();
		}

		/// <summary>
		/// Writes a single exception and never its inner ones. A FaultException carrying
		/// IMiviNorFault gets an added block with the server-side detail.
		/// </summary>
		private static void AppendExceptionMessageAndStackTraceNoInners(StringBuilder sb,
			Exception ex,
			bool includeStackTrace,
			bool? useFullExceptionName)
		{
			if (useFullExceptionName.HasValue)
			{
				sb.Append((useFullExceptionName == true ? ex.GetType().ToString() : ex.GetType().Name) + ":  ");
			}

			sb.Append(ex.Message);
			var typedFault = ex as FaultException<IMiviNorFault>;
			if (typedFault != null)
			{
				// Server-side fault details are listed once per IExceptionInformation, between two
				// dashed rules.
				sb.AppendLine("MiviNorFault (Server Side):");
				sb.AppendLine("----------------------------------------------------------------------------------");
				sb.AppendLine("Uri:  " + typedFault.Detail.Uri);
				sb.AppendLine("EndUserMessage:  " + typedFault.Detail.EndUserMessage);
				foreach (IExceptionInformation exceptionInformation in typedFault.Detail.ExceptionInformationList.DenullOpt())
				{
					sb.AppendLine("Type:  " + exceptionInformation.ExceptionType);
					sb.AppendLine("ArgumentName:  " + exceptionInformation.ArgumentName);
					sb.AppendLine("EndUserMessage:  " + exceptionInformation.EndUserMessage);
					sb.AppendLine("Message:  " + exceptionInformation.ExceptionMessage);
					// Reason and ReasonDetails lines appear only when non-empty; stack traces only
					// when includeStackTrace is set.
					if (!string.IsNullOrEmpty(exceptionInformation.Reason))
					{
						sb.AppendLine("Reason:  " + exceptionInformation.Reason);
					}
					if (!string.IsNullOrEmpty(exceptionInformation.ReasonDetails))
					{
						sb.AppendLine("ReasonDetails:  " + exceptionInformation.ReasonDetails);
					}
					if (includeStackTrace)
					{
						sb.AppendLine("StackTrace:  " + exceptionInformation.ExceptionStackTrace);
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
