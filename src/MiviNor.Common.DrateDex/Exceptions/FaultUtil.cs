using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using MiviNor.Client.Services.Remote;
using MiviNor.Interface;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;

namespace MiviNor.Common.DrateDex.Exceptions {
    /// <summary>
    /// Rebuilds WCF faults from raw HTTP error bodies.
    /// </summary>
    public class FaultUtil {
        /// <summary>
        /// Called before an exception is constructed. This will convert the inner WebException
        /// into a FaultException, if it was a fault.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Exception ConvertWebExceptionIntoFaultOrEnhancedWebException(Exception ex) {
            //Then deserialize the fault
            System.Net.IWebResponse response = null;
            // Only a MobileWebException inner exception is looked at; anything else is returned
            // unchanged.
            var mobileWebException = ex?.InnerException as System.Net.MobileWebException;
            System.Net.WebException webException = null;
            if (mobileWebException != null) {
                response = mobileWebException.Response;
            }

            if (response == null) return ex;

            // Starts as the original exception, so an empty body or a non-fault XML body returns it.
            Exception toReturn = ex;

            using (var faultDetailStream = new MemoryStream()) {
                using (var stream = CompressionHelper.DecompressResponseStreamIfNeeded(response)) {
                    stream.CopyTo(faultDetailStream);
                }
                // The raw buffer and length are kept so the body can be read again as text if XML
                // parsing fails.
                var bytes = faultDetailStream.GetBuffer();
                var length = faultDetailStream.Length;
                faultDetailStream.Seek(0, SeekOrigin.Begin);

                if (faultDetailStream.Length > 0) {
                    try {
                        //It turn out the WCF does not parse the response.
                        //Here we extract it ourself.

                        using (XmlReader reader = XmlDictionaryReader.CreateTextReader(faultDetailStream, XmlDictionaryReaderQuotas.Max)) {
                            var msg = Message.CreateMessage(MessageVersion.None, "ParseFaultException", reader);
                            // Buffered so the body can be peeked for a Fault element and then read
                            // again from a fresh copy.
                            using (var buff = msg.CreateBufferedCopy(65536)) {
                                // Check whether this is a Fault
                                using (var msg2 = buff.CreateMessage()) {
                                    using (var readerAtBodyContents = msg2.GetReaderAtBodyContents()) {
                                        if (readerAtBodyContents.IsStartElement("Fault")) {
                                            msg.Close();
                                            msg = buff.CreateMessage();
                                            toReturn = ConvertMessageToFault(msg);
                                        }
                                    }
                                }
                            }
                        }
                    } catch (XmlException) {
                        //The response could not be read as XML (for example, it ended unexpectedly).
                        //So we get everything we can out of the server stream and turn it into a web exception
                        using (var ms = new MemoryStream(bytes, 0, (int) length)) {
                            using (var sr = new StreamReader(ms)) {
                                // The raw body text becomes the message, for example an HTML error
                                // page.
                                var reason = sr.ReadToEnd();
                                // A blank body leaves the result as the original exception.
                                if (!string.IsNullOrWhiteSpace(reason)) {
                                    toReturn = new System.Net.WebException(reason, webException);
                                }
                            }
                        }
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Returns an untyped FaultException for a fault with no detail; throws when the detail is
        /// neither MiviNorFault nor ExceptionDetail.
        /// </summary>
        private static FaultException ConvertMessageToFault(Message msg) {
            FaultException newFaultException = null;
            var envelope = msg.Version.Envelope;
            var fault = MessageFault.CreateFault(msg, 65536);
            if (fault.HasDetail) {
                var faultDetailDictionaryReader = fault.GetReaderAtDetailContents();
                // Both tries share one reader; only the name is checked before a read, so a failed
                // first try leaves it unmoved.
                if (!TryNewFaultException<MiviNorFault, IMiviNorFault>(fault, faultDetailDictionaryReader, out newFaultException) &&
                    !TryNewFaultException<ExceptionDetail, ExceptionDetail>(fault, faultDetailDictionaryReader, out newFaultException)) {
                    
                    throw new ClientException("Unrecognized fault detail '" + faultDetailDictionaryReader.Name + "' while re-constructing fault.", null);
                }
            }

            return newFaultException ?? FaultException.CreateFault(fault);
        }

        private static bool TryNewFaultException<ParseAsType, ReturnAsType>(MessageFault fault, XmlDictionaryReader faultDetailDictionaryReader, out FaultException newFaultException) {
            // The element name must match the type name, ignoring case.
            if (!faultDetailDictionaryReader.Name.EqualsIgnoreCaseOpt(typeof(ParseAsType).Name)) {
                newFaultException = null;
                return false;
            }

            // Reads as the concrete type and casts to the interface type exposed to callers, so
            // FaultException of the interface can be found.
            var faultDetailObj = (ReturnAsType)new System.Runtime.Serialization.DataContractSerializer(typeof(ParseAsType)).ReadObject(faultDetailDictionaryReader, true);
            newFaultException = new FaultException<ReturnAsType>(faultDetailObj, fault.Reason, fault.Code);
            return true;
        }
    }
}
