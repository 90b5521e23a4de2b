/*
 * Writes objects as DataContractSerializer or XmlSerializer XML, producing strings, XDocuments,
 * files, rewound memory streams, and gzip-compressed bytes or Base64 text. These are the forms
 * that DeserializeUtil reads back. SerializeToXmlMemoryStreamUsingDataContract is the shared first
 * step: its stream feeds SerializeToString and, through CompressGzip, the compressed byte and
 * Base64 forms. Methods that return a MemoryStream pass ownership to the caller and dispose it
 * themselves only when serialization throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MiviNor.Common.Serialization {

    public static class SerializeUtil {

        public static MemoryStream StringToUtf8Stream(string s) {
            return new MemoryStream(UTF8Encoding.UTF8.GetBytes(s));
        }

        public static string SerializeToString<T>(T value) {
            using (var ms = SerializeToXmlMemoryStreamUsingDataContract(value))
            using (var sread = new StreamReader(ms)) {
                return sread.ReadToEnd();
            }
        }

        public static XDocument Serialize<T>(T value) {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XDocument document = new XDocument();
            // The writer must be disposed before the document is returned so that everything
            // written is committed into the XDocument.
            using (XmlWriter writer = document.CreateWriter()) {
                serializer.Serialize(writer, value);
            }
            return document;
        }

        public static string SerializeToCompressedBase64StringUsingDataContract<T>(T value) {
            return Convert.ToBase64String(SerializeToCompressedBytesUsingDataContract(value));
        }

        /// <summary>
        /// serializes using dataContractSerializer() and then writes the DC Xml to 
        /// a compressed byte[]
        /// </summary>
        public static byte[] SerializeToCompressedBytesUsingDataContract<T>(T value) {
            using (var ms = SerializeToXmlMemoryStreamUsingDataContract(value))
            using (var compressedStream = CompressGzip(ms)) {
                return compressedStream.ToArray();
            }
        }

        public static MemoryStream SerializeToXmlMemoryStreamUsingDataContract<T>(T value) {
            MemoryStream ms = null;
            try {
                ms = new MemoryStream();
                DataContractSerializer serialzr = new DataContractSerializer(typeof(T));
                serialzr.WriteObject(ms, value);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (Exception) {
                ms?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// serializes using dataContractSerializer() and then writes the DC Xml to a file
        /// </summary>
        public static bool SerializeToXmlFileUsingDataContract<T>(T value, string xmlFilePath, DateTime? lastModifiedUtc = null) {
            try {
                using (var ms = new FileStream(xmlFilePath, FileMode.Create)) {
                    DataContractSerializer serialzr = new DataContractSerializer(typeof(T));
                    serialzr.WriteObject(ms, value);
                }
                // Set only after the using block has closed the file, so no later write through
                // the stream can change the timestamp.
                if (lastModifiedUtc.HasValue) {
                    File.SetLastWriteTimeUtc(xmlFilePath, lastModifiedUtc.Value);
                }
                return true;
            }
            catch (Exception) {
                // Any failure, including one in the timestamp step, removes the partly written
                // file and reports false instead of throwing.
                File.Delete(xmlFilePath);
                return false;
            }
        }

        public static MemoryStream SerializeToXmlMemoryStreamUsingDataContract<T>(IEnumerable<T> valueList) {
            MemoryStream ms = null;
            try {
                ms = new MemoryStream();
                // The root contract is IEnumerable<T>, not the runtime type of the list that is
                // passed in.
                DataContractSerializer serialzr = new DataContractSerializer(typeof(IEnumerable<T>));
                serialzr.WriteObject(ms, valueList);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (Exception) {
                ms?.Dispose();
                throw;
            }
        }

        public static MemoryStream CompressGzip(Stream inputStream, bool disposeInputStream = true) {
            MemoryStream retStream = null;
            try {
                MemoryStream ms = new MemoryStream();
                // leaveOpen is true so ms stays usable after the GZipStream is disposed. Disposing
                // the GZipStream writes the final gzip block, so the seek has to come after the
                // using block.
                using (GZipStream gzStream = new GZipStream(ms, CompressionMode.Compress, true)) {
                    inputStream.CopyTo(gzStream);
                }
                ms.Seek(0, SeekOrigin.Begin);
                retStream = ms;
                return retStream;
            }
            catch (Exception) {
                retStream?.Dispose();
                throw;
            }
            finally {
                // By default the source is disposed even on success, so callers that still need it
                // must pass false.
                if (disposeInputStream) {
                    inputStream?.Dispose();
                }
            }
        }

        /// <summary>
        /// if one string field is passed it returns it. If two or more are passed they are joined with  a special character.
        /// </summary>
        public static string JoinOptionalSubFields(params string[] fields) {
            // A single field is returned untouched, even if it ends with the separator.
            if (fields.Length == 1) {
                return fields[0];
            }
            // Trailing separators are trimmed, so empty trailing fields vanish. For example,
            // ("a","b","","") gives "a⁞b", while ("a","","b") keeps the inner gap as "a⁞⁞b".
            // Passing no fields gives an empty string.
            return string.Join("⁞", fields).TrimEnd('⁞');
        }
    }
}
