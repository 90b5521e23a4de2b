namespace MiviNor.Common.Exceptions
{
    using MiviNor.Common.Core;
    using Enumerations.Constants;
    using Interface;
    using System;
    using System.IO;
    using System.Net;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml;

    public class FaultUtil
    {
        /// <summary>
        /// Converts the WebException to the appropriate FaultException.  
        /// </summary>
        public static System.Exception ConvertWebExceptionIntoFaultOrEnhancedWebException(System.Exception ex)
        {
            var webEx = ex as WebException;
            // Without a response body there is nothing to parse, so the original exception is
            // returned unchanged.
            if (webEx == null || webEx.Response == null)  //No response -> we really just got a WebException
                return ex;
            
            var convEx = (System.Exception)webEx;
            using (var respMem = new MemoryStream()) {

                // The response stream can be read only once, so it is copied to memory, where both
                // the XML pass and the text fallback can read it.
                webEx.Response.GetResponseStream().CopyTo(respMem);

                // GetBuffer may be longer than the data, so the real length is kept for the text
                // fallback.
                byte[] respMemBuffer = respMem.GetBuffer();
                long respMemLength = respMem.Length;

                // CopyTo leaves the position at the end; rewinding lets the XML reader start at
                // the first byte.
                respMem.Seek(0, SeekOrigin.Begin);

                if (respMem.Length > 0) {
                    try {
                        using (var reader = XmlDictionaryReader.CreateTextReader(respMem, XmlDictionaryReaderQuotas.Max)) {
                            // The buffered copy lets the body be inspected once and then read
                            // again to build the fault.
                            Message message = Message.CreateMessage(MessageVersion.None, "ParseFaultException", reader);
                            using(var mb = message.CreateBufferedCopy(65536))
                            using(var newMsg = mb.CreateMessage()) {
                                using (XmlDictionaryReader bodyReader = newMsg.GetReaderAtBodyContents()) {
                                    if (bodyReader.IsStartElement("Fault")) {
                                        // Reading the body consumes a message, so a fresh copy
                                        // from the buffer is used for the fault conversion.
                                        message.Close();  //reset the message so that we can de-serialize it properly in the CreateMessageFault
                                        
                                        message = mb.CreateMessage();
                                        convEx = ConvertMessageToFault(message);
                                    }
                                }
                            }
                        }
                    } catch (System.Xml.XmlException) {  //It's not an XML-formatted message, so read it as text...
                        // Only the first respMemLength bytes are decoded, skipping unused buffer
                        // space.
                        using (var msStr = new MemoryStream(respMemBuffer, 0, (int)respMemLength))
                        using (var newRespStr = new StreamReader(msStr)) {
                            string newResponseString = newRespStr.ReadToEnd();
                            // A blank body keeps the original WebException rather than wrapping
                            // empty text.
                            if (!string.IsNullOrWhiteSpace(newResponseString)) {
                                convEx = new WebException(newResponseString, webEx);
                            }
                        }
                    }
                }
            }

            // Returns either a typed FaultException, a WebException holding the response text, or
            // the original exception.
            return convEx;
        }

        /// <summary>
        /// Re-creates a typed FaultException from a fault message.
        /// </summary>
        private static FaultException ConvertMessageToFault(Message msg)
        {
            FaultException ex = null;

            // set up code for extracting fault information
            MessageVersion version = msg.Version;
            var envelope = version.Envelope;

            // Fault reading is capped at 65536 bytes, the same as the buffered copy.
            MessageFault fault = MessageFault.CreateFault(msg, 65536);

            // attempt to get the detail and create a typed fault exception
            if (fault.HasDetail) {
                var reader = fault.GetReaderAtDetailContents();
                // MiviNorFault is tried first, then ExceptionDetail; both use the same reader,
                // which is not advanced when the name check fails.
                if(!TryNewFaultException<MiviNorFault, IMiviNorFault>(fault, reader, out ex)
                   && !TryNewFaultException<ExceptionDetail, ExceptionDetail>(fault, reader, out ex)
                ) {
                    // A fault with an unknown detail element throws rather than being returned
                    // untyped.
                    throw new ClientException($"Unrecognized fault detail '{reader.Name}' while re-constructing fault.");
                }
            }

            // A fault without detail returns an untyped FaultException.
            return ex ?? FaultException.CreateFault(fault);
        }

        private static bool TryNewFaultException<ParseAsType, ReturnAsType>(MessageFault fault, 
            XmlDictionaryReader faultDetailDictionaryReader,
            out FaultException newFaultException
        ) {
            // The detail element name must match the type name, ignoring case, before
            // deserializing.
            if(!faultDetailDictionaryReader.Name.EqualsIgnoreCaseOpt(typeof(ParseAsType).Name)) {
                newFaultException = null;
                return false;
            }

            DataContractSerializer dcs = new DataContractSerializer(typeof(ParseAsType));
            var faultAsT = (ReturnAsType)dcs.ReadObject(faultDetailDictionaryReader, verifyObjectName: true);

            // The exception is typed on ReturnAsType, so a MiviNorFault is exposed as
            // FaultException<IMiviNorFault>.
            newFaultException = new FaultException<ReturnAsType>(faultAsT, fault.Reason, fault.Code);
            return true;
        }
    }
}
