using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using MiviNor.Common.Core;

namespace MiviNor.Common.Exceptions
{
    /// <summary>
    /// Helps to consume and extract a lot of different types of extensions that can
    /// occur when calling a MiviNor Web Service.
    /// </summary>
    public class ClientWebServiceExceptionParser
    {
        private const string _dashReturn = "-";

        public Exception OriginalException { get; private set; }
        /// <summary>
        /// The typed server fault, which carries an IMiviNorFault detail with the exception list.
        /// </summary>
        public FaultException<IMiviNorFault> FirstMiviNorServerFault { get; private set; }
        /// <summary>
        /// Any FaultException, including the typed one, so it is set whenever
        /// FirstMiviNorServerFault is.
        /// </summary>
        public FaultException FirstServerFault { get; private set; }
        public string FirstServerFaultReason
        {
            get
            {
                // Returns empty, never null, so the null check in
                // FirstMiviNorWebSessionExceptionReason never fails.
                if (FirstServerFault == null || FirstServerFault.Reason == null) return string.Empty;
                return FirstServerFault.Reason.ToString();
            }
        }

        public MiviNorWebSessionException.Reason? FirstMiviNorWebSessionExceptionReason 
        {
            get
            {
                MiviNorWebSessionException.Reason reasonEnum;
                // Parsing ignores case; numeric text such as "2" also parses, even when no member
                // has that value.
                if (FirstServerFaultReason != null && Enum.TryParse(FirstServerFaultReason, true, out reasonEnum))
                {
                    return reasonEnum;
                }
                return null;
            }
        }
        public ClientWebServiceException FirstClientWebException { get; private set; }
        public WebException FirstWebException { get; private set; }
        public HttpStatusCode? FirstHttpStatusCode { get; private set; }

        /// <summary>
        /// Order: the URI of a web response, then the URI of a ClientWebServiceException, then the
        /// URI in the server fault detail, then "-".
        /// </summary>
        public string Uri
        {
            get
            {
                if (OriginalException != null)
                {
                    var webEx = OriginalException.ExtractExceptionOfType<WebException>(
                                                        (e) => e.Response != null && e.Response.ResponseUri != null);
                    if (webEx != null)
                    {
                        return webEx.Response.ResponseUri.ToString();
                    }

                    var clientWebServiceException = OriginalException.ExtractExceptionOfType<ClientWebServiceException>(
                                                        (e) => !string.IsNullOrEmpty(e.Uri) && string.CompareOrdinal(e.Uri, _dashReturn) != 0);
                    if (clientWebServiceException != null)
                    {
                        return clientWebServiceException.Uri;
                    }
                }

                if (FirstMiviNorServerFault != null 
                    && FirstMiviNorServerFault.Detail != null 
                    && !string.IsNullOrEmpty(FirstMiviNorServerFault.Detail.Uri))
                {
                    return FirstMiviNorServerFault.Detail.Uri;
                }
                return _dashReturn;
            }
        }

        public string Host
        {
            get
            {
                try
                {
                    // Uri returns "-" when nothing is known, which is not an absolute URI; the
                    // catch turns that into "Unknown Host".
                    return !string.IsNullOrEmpty(Uri) ? new Uri(Uri).Host : "Unknown Host";

                }
                catch (UriFormatException)
                {
                    return "Unknown Host";
                }
            }
        }
        /// <summary>
        /// Detects if a system-wide proxy is being used.
        /// </summary>
        public bool IsUsingClientProxy
        {
            get
            {
                return DetectProxy();
            }
        }



        public string StackTrace 
        {
            get
            {
                string result = null;
                 if(FirstMiviNorServerFault!= null && !string.IsNullOrEmpty(FirstMiviNorServerFault.StackTrace))
                {
                    result = FirstMiviNorServerFault.StackTrace;
                }
                 else if (FirstServerFault != null && !string.IsNullOrEmpty(FirstServerFault.StackTrace))
                 {
                     result = FirstServerFault.StackTrace;
                 }
                 else if (FirstClientWebException != null && FirstClientWebException.InnerException != null 
                        && !string.IsNullOrEmpty(FirstClientWebException.InnerException.StackTrace))
                 {
                     result = FirstClientWebException.InnerException.StackTrace;
                 }
                // OriginalException must not be null here; the final "-" covers an exception that
                // was never thrown and so has no stack trace.
                return result ?? OriginalException.StackTrace ?? _dashReturn; 
            }
        }

        /// <summary>
        /// The most relevant end user message, to present to the user in a dialog.
        /// </summary>
        public string EndUserMessage
        {
            get
            {
                // Order: server detail message, server fault message, web error, client wrapper,
                // original message, then "-".
                string result = null;
                if (FirstMiviNorServerFault != null && FirstMiviNorServerFault.Detail != null
                    && !string.IsNullOrEmpty(FirstMiviNorServerFault.Detail.EndUserMessage))
                {
                    result = FirstMiviNorServerFault.Detail.EndUserMessage;
                }
                else if (FirstServerFault != null && !string.IsNullOrEmpty(FirstServerFault.Message))
                {
                    result = FirstServerFault.Message;
                }
                else if (FirstWebException != null && !string.IsNullOrEmpty(FirstWebException.Message))
                {
                    result = FirstWebException.Message;
                }
                else if (FirstClientWebException != null && !string.IsNullOrEmpty(FirstClientWebException.Message))
                {
                    result = FirstClientWebException.Message;
                }
                else if (!string.IsNullOrEmpty(OriginalException.Message))
                {
                    result = OriginalException.Message;
                }
                return result ?? _dashReturn;
            }
        }

        public string ExceptionList
        {
            get
            {
                var sb = new StringBuilder();
                if (FirstMiviNorServerFault != null && FirstMiviNorServerFault.Detail != null 
                    && FirstMiviNorServerFault.Detail.ExceptionInformationList != null)
                {
                    foreach (var exInfo in FirstMiviNorServerFault.Detail.ExceptionInformationList)
                    {
                        sb.AppendLine();
                        sb.AppendLine("Message:");
                        sb.AppendLine("-----------------------------------");
                        sb.AppendLine(exInfo.ExceptionMessage);
                        sb.AppendLine();

                        sb.AppendLine("ExceptionType:");
                        sb.AppendLine(exInfo.ExceptionType);
                        sb.AppendLine();
                        if(!string.IsNullOrEmpty(exInfo.Reason))
                        {
                            sb.AppendLine("Reason:");
                            sb.AppendLine(exInfo.Reason);
                            sb.AppendLine();
                        }
                        sb.AppendLine("User Message:");
                        sb.AppendLine(exInfo.EndUserMessage);
                        sb.AppendLine();

                        sb.AppendLine("Stack Trace:");
                        sb.AppendLine(exInfo.ExceptionStackTrace);
                    }
                }
                else
                {
                    // Just return the default in a new string builder.
                    sb.Append(_dashReturn);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Uses only the typed server fault; with none, the extension receives null and returns
        /// true.
        /// </summary>
        public bool CanRetry
        {
            get
            {
                return FirstMiviNorServerFault.CanRetry();
            }
        }

        /// <summary>
        /// Attempts to find the specific exception described by this type in the FirstMiviNorServerFault (if one exists)
        /// </summary>
        /// <param name="type">The type to match in exception information returned by the server.</param>
        /// <returns>null if not found, or the first information matching the given type.</returns>
        public IExceptionInformation FirstExceptionInformationOfType(Type type)
        {
            if (FirstMiviNorServerFault == null)
            {
                return null;
            }

            // Detail and its list are used without null checks; a fault without them throws here.
            return FirstMiviNorServerFault.Detail.ExceptionInformationList
                .FirstOrDefault(e => e.ExceptionType == type.Name);
        }

        /// <summary>
        /// Determines if there is a server fault and it contians a particular exception type.
        /// </summary>
        /// <param name="type">The type of exception to check for</param>
        /// <returns>True if the exception type exists in the server fault</returns>
        public bool HasExceptionInformationOfType(Type type)
        {
            return FirstExceptionInformationOfType(type) != null;
        }


        /// <summary>
        /// Leaves out web errors with no response or an unknown status, as GetString reads each
        /// response's URI.
        /// </summary>
        public IEnumerable<WebException> WebExceptions
        {
            get
            {
                return this.OriginalException.ExtractExceptionsOfType<WebException>(e => e.Response != null && e.Status != WebExceptionStatus.UnknownError);
            }
        }

        /// <summary>
        /// The exception must not be null, as the extension call below needs it. Each First*
        /// property finds its type anywhere in the graph, aggregates included.
        /// </summary>
        public ClientWebServiceExceptionParser(Exception ex)
        {
            OriginalException = ex;
            FirstMiviNorServerFault =
                ex.ExtractExceptionOfType<FaultException<IMiviNorFault>>();

            FirstServerFault = ex.ExtractExceptionOfType<FaultException>();
            FirstClientWebException = ex.ExtractExceptionOfType<ClientWebServiceException>();

            FirstWebException = ex.ExtractExceptionOfType<WebException>();

            // Stays null when there was no HTTP response.
            FirstHttpStatusCode =
                FirstWebException.ExtractExceptionWebResponseStatusCode();
        }

        /// <summary>
        /// Detect system wide proxy being used.
        /// Use an uncommon endpoint and test if it altered as it passed through the system default proxy.
        /// </summary>
        /// <returns>True if system wide proxy detected, otherwise false.</returns>
        private bool DetectProxy()
        {
            try
            {
                var testUri = new Uri("http://test.proxy.url");
                var webProxy = WebRequest.DefaultWebProxy.GetProxy(testUri);
                // When no proxy applies, GetProxy returns the same URI, so any difference means a
                // proxy is set.
                return !String.Equals(webProxy.AbsoluteUri, testUri.AbsoluteUri);
            }
            catch (UriFormatException)
            {
                return false;
            }
        }
    }
}
