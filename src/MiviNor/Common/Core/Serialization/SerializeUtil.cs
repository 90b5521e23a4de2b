/*
 * The serializing counterpart to DeserializeUtil. Objects become DataContract XML or JSON in
 * MemoryStreams rewound to 0, which then feed string, gzip and Base64 forms; one method writes
 * straight to a file. CompressGzip produces the gzip bytes that DeserializeUtil's compressed
 * readers expect, and returned MemoryStreams belong to the caller. Small helpers zip a directory,
 * join sub-fields with a separator and overwrite a file that others may keep open.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MiviNor.Common.Core.Serialization
{
    public static class SerializeUtil
    {
        public static MemoryStream StringToUtf8Stream(string s)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(s));
        }

        public static string SerializeToString<T> (T value, Encoding encodingOpt = null, bool includeXmlDeclaration = false, Type asType = null)
        {
            using (var outputStream = SerializeToXmlMemoryStreamUsingDataContract(value, encodingOpt, includeXmlDeclaration, asType))
            using (var sr = new StreamReader(outputStream, encodingOpt ?? Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        public static XDocument Serialize<T> (T value)
        {
            // XmlSerializer, not DataContractSerializer, is used here, so the layout follows
            // XmlSerializer rules and T needs a public parameterless constructor.
            XmlSerializer xs = new XmlSerializer(typeof(T));

            XDocument xmlResult = new XDocument();
            using (var writer = xmlResult.CreateWriter())
            {
                xs.Serialize(writer, value);
            }

            return xmlResult;
        }

        public static string SerializeToCompressedBase64StringUsingDataContract<T>(T value)
        {
            return Convert.ToBase64String(SerializeToCompressedBytesUsingDataContract(value));
        }

        public static byte[] SerializeToCompressedBytesUsingDataContract<T>(T value, Encoding encodingOpt = null)
        {
            // CompressGzip disposes the serialized stream by default, and the outer using disposes
            // it a second time, which a MemoryStream allows.
            using (var serializedMemStream = SerializeToXmlMemoryStreamUsingDataContract(value, encodingOpt))
            using (var compressedStream = CompressGzip(serializedMemStream))
            {
                return compressedStream.ToArray();
            }
        }

        public static MemoryStream SerializeToXmlMemoryStreamUsingDataContract<T>(T value, 
                                                                                  Encoding encodingOpt = null, 
                                                                                  bool includeXmlDeclaration = false,
                                                                                  Type asType = null)
        {
            MemoryStream ms = null;
            try
            { 
                ms = new MemoryStream();
                var serializer = new DataContractSerializer(asType ?? typeof(T));
                // The check is against the Encoding.UTF8 instance; that branch uses the
                // serializer's own writer without a declaration. asType lets the value be written
                // under a type other than T.
                if (encodingOpt == null || encodingOpt == Encoding.UTF8)
                {
                    serializer.WriteObject(ms, value);
                }
                else if (includeXmlDeclaration)
                {
                    // XmlWriter writes a declaration naming encodingOpt. CloseOutput defaults to
                    // false, so disposing the writer flushes into ms and leaves it open for the
                    // rewind.
                    using (var writer = XmlWriter.Create(ms, settings: new XmlWriterSettings {Encoding = encodingOpt}))
                    {
                        serializer.WriteObject(writer, value);
                    }
                }
                else
                {
                    // Without a declaration, the text is written in encodingOpt; ownsStream false
                    // keeps ms open when the writer is disposed.
                    using (var writer = XmlDictionaryWriter.CreateTextWriter(ms, encodingOpt, ownsStream: false))
                    {
                        serializer.WriteObject(writer, value);
                    }
                }

                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (Exception )
            {
                ms?.Dispose();
                throw;
            }
        }

        public static MemoryStream SerializeToJsonMemoryStreamUsingDataContract<T>(T value)
        {
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                var serializer = new DataContractJsonSerializer(typeof(T));
                serializer.WriteObject(ms, value);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (Exception )
            {
                if (ms != null)
                    ms.Dispose();

                throw;
            }
        }

        public static string SerializeToJsonString<T>(T value)
        {
            using (var ms = SerializeToJsonMemoryStreamUsingDataContract(value))
            {
                // ToArray copies the whole buffer whatever the position, and the JSON serializer's
                // UTF-8 output is decoded back to text.
                var bytes = ms.ToArray();
                return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
        }


        public static bool SerializeToXmlFileUsingDataContract<T>(T value, 
                                                                  string xmlFilePath, 
                                                                  DateTime? lastModifiedUtc = null)
        {
            try
            { 
                // FileMode.Create truncates an existing file. An IOException leaves whatever was
                // written in place and returns false, while any other failure deletes the file and
                // returns false.
                using (var fileStream = new FileStream(xmlFilePath, FileMode.Create))
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(fileStream, value);
                }

                // The write time is set after the stream has closed, so closing it cannot change
                // the time again.
                if(lastModifiedUtc.HasValue)
                    File.SetLastWriteTimeUtc(xmlFilePath, lastModifiedUtc.Value);
                
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (Exception )
            {
                File.Delete(xmlFilePath);
                return false;
            }
        }

        public static MemoryStream SerializeToXmlMemoryStreamUsingDataContract<T>(IEnumerable<T> valueList)
        {
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                // The declared root type is IEnumerable<T>, so a reader must use that same
                // contract type.
                var serializer = new DataContractSerializer(typeof(IEnumerable<T>));
                serializer.WriteObject(ms, valueList);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (Exception )
            {
                if (ms != null)
                    ms.Dispose();

                throw;
            }
        }


        public static MemoryStream CompressGzip (Stream inputStream, bool disposeInputStream = true)
        {
            MemoryStream outputStream = null;
            try
            {
                var zippedOutputStream = new MemoryStream();
                // Compression starts at inputStream's current position. leaveOpen keeps the
                // MemoryStream usable, and disposing the GZipStream before the rewind flushes the
                // last compressed data into it.
                using (var compressionStream = new GZipStream(zippedOutputStream, CompressionMode.Compress, leaveOpen: true))
                {
                    inputStream.CopyTo(compressionStream);
                }

                zippedOutputStream.Seek(0, SeekOrigin.Begin);
                // yes, this do subtly different than the using statements above.  One of the most challenging
                //    aspects of dispose patterns is that exception during Dispose may mask the original exception.
                //    This is a convoluted catch convention that attempts to avoid that.
                outputStream = zippedOutputStream;
            }
            catch (Exception )
            {
                if (outputStream != null)
                    outputStream.Dispose();

                throw;
            }
            finally
            {
                // inputStream is disposed whether compression succeeds or fails, unless
                // disposeInputStream is false.
                if(disposeInputStream && inputStream != null)
                    inputStream.Dispose();
            }

            return outputStream;
        }

        public static string ZipDirectory (string directory)
        {
            var parentFolder = new DirectoryInfo(directory).Name;
            // The zip is written beside the folder, so 'C:\data\out\' becomes 'C:\data\out.zip'.
            // includeBaseDirectory false puts the folder's contents at the archive root, and
            // CreateFromDirectory throws if that zip already exists.
            var destinationZip = directory.TrimEnd("\\/".ToCharArray()) + ".zip";

            ZipFile.CreateFromDirectory(directory, destinationZip, CompressionLevel.Optimal, false);

            return destinationZip;
        }

        public static string JoinOptionalSubFields (params string[] fields)
        {
            // A single field is returned as is. Otherwise trailing separators are trimmed, so
            // ('a','','') gives 'a' while ('a','','c') gives 'a⁞⁞c'.
            if (fields.Length == 1) return fields[0];
            return string.Join("⁞", fields).TrimEnd('⁞');
        }

        public static void WriteAllTextNonLocking(string path, string newContents)
        {
            // OpenOrCreate does not truncate, so the new text is written over the old bytes from
            // the start; FileShare.ReadWrite lets others keep the file open.
            using (var fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            using (var streamWriter = new StreamWriter(fileStream))
            {
                streamWriter.Write(newContents);
                streamWriter.Flush();
                // Cutting the file at the writer's final position drops the leftover tail, so
                // writing 5 bytes over a 12-byte file leaves 5.
                fileStream.SetLength(fileStream.Position);
            }
        }
    }
}
