/*
 * Pulls the parts a client needs for error reporting out of an exception and the exceptions it
 * wraps. The constructor looks up, once, the first MiviNor fault, the first general server fault,
 * the first client web service exception and the first WebException, plus that WebException's HTTP
 * status. Every other property reads from those cached results. Each reporting property tries its
 * sources in a fixed order, richest first, and falls back to the "-" placeholder. Retry decisions
 * and exception lookups use the fault's list of exception information, matching entries by short
 * type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Interface;
using MiviNor.Common.Core;

namespace MiviNor.Common.DrateDex.Exceptions {
    public class ClientWebServiceExceptionParser {
        /// <summary>
        /// Placeholder for "nothing usable found". Uri also refuses it as a client exception's Uri,
        /// so that a real Uri in the fault detail can still be chosen.
        /// </summary>
        private const string _dashReturn = "-";

        public Exception OriginalException { get; private set; }

        public System.ServiceModel.FaultException<IMiviNorFault> FirstMiviNorServerFault { get; private set; }


        public System.ServiceModel.FaultException FirstServerFault { get; private set; }


        /// <summary>
        /// Gives an empty string, never null, when there is no fault or no reason.
        /// ExceptionExtensions.CanRetry compares this text with "NoRetry".
        /// </summary>
        public string FirstServerFaultReason { get { return FirstServerFault == null || FirstServerFault.Reason == null ? string.Empty : FirstServerFault.Reason.ToString(); } }


        public MiviNorWebSessionException.Reason? MiviNorWebSessionExceptionReason
        {
            get
            {
                // Null when there is no MiviNor fault or no entry named
                // MiviNorWebSessionException. A missing Reason string also gives null, before any
                // parse is tried.
                var exceptioninformation = FirstExceptionInformationOfType(typeof(MiviNorWebSessionException));
                return exceptioninformation == null
                    ? null
                    : exceptioninformation.Reason == null ? null : exceptioninformation.Reason.ToEnumNullable<MiviNorWebSessionException.Reason>();
            }
        }


        public string MiviNorWebSessionExceptionReasonDetails
        {
            get
            {
                var exceptioninformation = FirstExceptionInformationOfType(typeof(MiviNorWebSessionException));
                return exceptioninformation == null ? null : exceptioninformation.ReasonDetails;
            }
        }


        public ClientWebServiceException FirstClientWebException { get; private set; }


        public WebException FirstWebException { get; private set; }


        public HttpStatusCode? FirstHttpStatusCode { get; private set; }


        /// <summary>
        /// Sources in order: a WebException whose response has a Uri, then a client exception whose
        /// Uri is neither empty nor "-", then the MiviNor fault detail's Uri. If none of these has
        /// one, the result is "-".
        /// </summary>
        public string Uri {
            get {
                if (OriginalException != null) {
                    var webException = OriginalException.ExtractExceptionOfType<WebException>(e => e.Response != null && e.Response.ResponseUri != null);
                    if (webException != null) {
                        return webException.Response.ResponseUri.ToString();
                    }

                    var clientwebserviceexception = OriginalException.ExtractExceptionOfType<ClientWebServiceException>(e => !string.IsNullOrEmpty(e.Uri) && string.CompareOrdinal(e.Uri, _dashReturn) != 0);
                    if (clientwebserviceexception != null) {
                        return clientwebserviceexception.Uri;
                    }
                }

                return FirstMiviNorServerFault == null || FirstMiviNorServerFault.Detail == null || string.IsNullOrEmpty(FirstMiviNorServerFault.Detail.Uri)
                    ? _dashReturn
                    : FirstMiviNorServerFault.Detail.Uri;
            }
        }


        /// <summary>
        /// Uri is never empty, so the fallback comes from the catch. For example, Uri "-" is not an
        /// absolute URI, System.Uri throws UriFormatException, and the result is "Unknown Host".
        /// </summary>
        public string Host { get { try { return !string.IsNullOrEmpty(Uri) ? new System.Uri(Uri).Host : "Unknown Host"; } catch (UriFormatException) { return "Unknown Host"; } } }


        public bool IsUsingClientProxy { get { return DetectProxy(); } }


        public string StackTrace
        {
            get
            {
                // Server-side traces come first because they show where the fault arose. The
                // client exception's inner trace comes next; the exception itself is not used at
                // this step.
                string stackTraceString = null;
                if (FirstMiviNorServerFault != null && !string.IsNullOrEmpty(FirstMiviNorServerFault.StackTrace)) {
                    stackTraceString = FirstMiviNorServerFault.StackTrace;
                } else if (FirstServerFault != null && !string.IsNullOrEmpty(FirstServerFault.StackTrace)) {
                    stackTraceString = FirstServerFault.StackTrace;
                } else if (FirstClientWebException != null && FirstClientWebException.InnerException != null && !string.IsNullOrEmpty(FirstClientWebException.InnerException.StackTrace)) {
                    stackTraceString = FirstClientWebException.InnerException.StackTrace;
                }

                return stackTraceString ?? OriginalException.StackTrace ?? _dashReturn;
            }
        }


        public string EndUserMessage
        {
            get
            {
                // Order: the fault detail's end-user text, the server fault message, the
                // WebException message, the client exception message, the original message, and
                // finally "-".
                string message = null;
                if (FirstMiviNorServerFault != null && FirstMiviNorServerFault.Detail != null && !string.IsNullOrEmpty(FirstMiviNorServerFault.Detail.EndUserMessage)) {
                    message = FirstMiviNorServerFault.Detail.EndUserMessage;
                } else if (FirstServerFault != null && !string.IsNullOrEmpty(FirstServerFault.Message)) {
                    message = FirstServerFault.Message;
                } else if (FirstWebException != null && !string.IsNullOrEmpty(FirstWebException.Message)) {
                    message = FirstWebException.Message;
                } else if (FirstClientWebException != null && !string.IsNullOrEmpty(FirstClientWebException.Message)) {
                    message = FirstClientWebException.Message;
                } else if (!string.IsNullOrEmpty(OriginalException.Message)) {
                    message = OriginalException.Message;
                }
                return message ?? _dashReturn;
            }
        }


        public string ExceptionList
        {
            get
            {
                var sb = new StringBuilder();
                // An empty information list produces an empty string, not "-". Only a null list or
                // a missing fault gives "-".
                if (FirstMiviNorServerFault != null && FirstMiviNorServerFault.Detail != null && FirstMiviNorServerFault.Detail.ExceptionInformationList != null)
                {
                    foreach (var info in FirstMiviNorServerFault.Detail.ExceptionInformationList)
                    {
                        sb.AppendLine();
                        sb.AppendLine("Message:");
                        sb.AppendLine("-----------------------------------");
                        sb.AppendLine(info.ExceptionMessage);
                        sb.AppendLine();
                        sb.AppendLine("ExceptionType:");
                        sb.AppendLine(info.ExceptionType);
                        sb.AppendLine();
                        if (!string.IsNullOrEmpty(info.Reason))
                        {
                            sb.AppendLine("Reason:");
                            sb.AppendLine(info.Reason);
                            sb.AppendLine();
                        }
                        if (!string.IsNullOrEmpty(info.ReasonDetails))
                        {
                            sb.AppendLine("ReasonDetails:");
                            sb.AppendLine(info.ReasonDetails);
                            sb.AppendLine();
                        }
                        sb.AppendLine("User Message:");
                        sb.AppendLine(info.EndUserMessage);
                        sb.AppendLine();
                        sb.AppendLine("Stack Trace:");
                        sb.AppendLine(info.ExceptionStackTrace);
                    }
                }
                else
                {
                    sb.Append(_dashReturn);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// With no MiviNor fault, the extension method receives null, the cast fails, and the
        /// result is true.
        /// </summary>
        public bool CanRetry { get { return FirstMiviNorServerFault.CanRetry(); } }


        /// <summary>
        /// Compares with type.Name, without the namespace, because ExceptionInformation stores
        /// GetType().Name. The first match in list order wins.
        /// </summary>
        public IExceptionInformation FirstExceptionInformationOfType(Type type)
        {
            if (FirstMiviNorServerFault == null) 
                return null;
            return FirstMiviNorServerFault.Detail.ExceptionInformationList.FirstOrDefault(e => e.ExceptionType == type.Name);
        }


        public bool HasExceptionInformationOfType(Type type)
        {
            return FirstExceptionInformationOfType(type) != null;
        }


        public IEnumerable<WebException> WebExceptions {
            // Leaves out WebExceptions that have no response, as well as those with status
            // UnknownError.
            get { return OriginalException.ExtractExceptionsOfType<WebException>(e => e.Response != null && e.Status != WebExceptionStatus.UnknownError); }
        }


        /// <summary>
        /// All lookups run here once, so the parser reflects the exception as it was when built.
        /// FaultException&lt;T&gt; derives from FaultException, so a MiviNor fault can also be the
        /// one found for FirstServerFault.
        /// </summary>
        public ClientWebServiceExceptionParser(Exception ex) {
            OriginalException = ex;
            FirstMiviNorServerFault = ex.ExtractExceptionOfType<System.ServiceModel.FaultException<IMiviNorFault>>();
            FirstServerFault = ex.ExtractExceptionOfType<System.ServiceModel.FaultException>();
            FirstClientWebException = ex.ExtractExceptionOfType<ClientWebServiceException>();
            FirstWebException = ex.ExtractExceptionOfType<WebException>();
            FirstHttpStatusCode = FirstWebException.ExtractExceptionWebResponseStatusCode();
        }


        private bool DetectProxy() {
            try {
                var testUri = new System.Uri("http://test.proxy.url");
                // The default proxy returns the destination itself when it does not proxy that
                // address. Any other answer means requests go through a proxy.
                return !string.Equals(System.Net.WebRequest.DefaultWebProxy.GetProxy(testUri).AbsoluteUri, testUri.AbsoluteUri);
            } catch (UriFormatException) {
                return false;
            }
        }
    }
}
