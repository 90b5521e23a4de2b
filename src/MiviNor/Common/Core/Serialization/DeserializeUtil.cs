/*
 * Turns streams, byte arrays, files and strings back into text or objects. Gzip input is
 * recognised by its two leading header bytes and unpacked into a SeekableTempStream. Non-seekable
 * streams are first copied into memory so that header can be peeked. DataContract XML or JSON
 * serializers rebuild typed objects. Methods that take a stream differ in whether they dispose it,
 * so callers must check each one's leaveOpen or dispose flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using MiviNor.Common.Core.Exceptions;

namespace MiviNor.Common.Core.Serialization
{
    public static class DeserializeUtil
    {
        public static SeekableTempStream DecompressGzip(Stream inputStream, bool leaveInputStreamOpen = false, string tempDirIfLargeOpt = null)
        {
            GZipStream decompressStream = null;
            SeekableTempStream outputTempStream = null;

            try
            {
                // Disposing this GZipStream in the finally block also closes inputStream unless
                // leaveInputStreamOpen is true.
                decompressStream = new GZipStream(inputStream, CompressionMode.Decompress, leaveInputStreamOpen);
                // A seekable 2000-byte input passes 20000 as the first size argument; a
                // non-seekable one falls back to 1000000.
                outputTempStream = new SeekableTempStream(tempDirIfLargeOpt, inputStream.CanSeek ? 10 * inputStream.Length : 1000000L, 1000000L);
                outputTempStream.CopyFrom(decompressStream);

                // The caller receives the decompressed data at position 0 and owns the stream; on
                // failure the partial output is disposed before the rethrow.
                outputTempStream.Seek(0, SeekOrigin.Begin);
                return outputTempStream;
            }
            catch (Exception )
            {
                if (outputTempStream != null)
                    outputTempStream.Dispose();
                
                throw;
            }
            finally
            {
                if (decompressStream != null)
                    decompressStream.Dispose();
            }
        }

        public static MemoryStream ConvertToMemoryStreamIfNeededAndRewind(Stream stream, bool disposeOrgStreamIfConverted = true)
        {
            MemoryStream convertedMemoryStream = stream as MemoryStream;
            // An existing MemoryStream is rewound and returned as the same instance, and is not
            // disposed even when disposeOrgStreamIfConverted is true.
            if(convertedMemoryStream != null && convertedMemoryStream.CanSeek)
            {
                convertedMemoryStream.Seek(0, SeekOrigin.Begin);
                return convertedMemoryStream;
            }

            try
            {
                // Any other stream is copied from its current position, with initial capacity set
                // to its Length, or 1024 if it cannot seek; the finally block disposes the
                // original when the flag is set, whether or not the copy succeeds.
                convertedMemoryStream = new MemoryStream(stream.CanSeek ? (int)stream.Length : 1024);
                stream.CopyTo(convertedMemoryStream);

                convertedMemoryStream.Seek(0, SeekOrigin.Begin);
                return convertedMemoryStream;
            }
            catch
            {
                if (convertedMemoryStream != null)
                    convertedMemoryStream.Dispose();

                throw;
            }
            finally
            {
                if(disposeOrgStreamIfConverted)
                    stream.Dispose();
            }
        }

        public static T StreamTo<T>(Stream stream, Encoding encodingOpt = null)
        {
            // Text is UTF-8 unless encodingOpt or a byte order mark says otherwise, and the result
            // is passed to To<T>; disposing the reader also closes the stream.
            using (var sr = new StreamReader(stream, encodingOpt ?? Encoding.UTF8, detectEncodingFromByteOrderMarks: true))
            {
                return sr.ReadToEnd().To<T>();
            }
        }

        public static string StreamToString(Stream stream, Encoding encoding = null,
                                            bool detectEncodingFromByteOrderMarks = true,
                                            bool leaveOpen = false)
        {
            // A non-seekable input is buffered in memory so IsGZipStream can peek at the first two
            // bytes and rewind; that copy disposes the original unless leaveOpen is set.
            var seekableStream = stream.CanSeek ? stream : ConvertToMemoryStreamIfNeededAndRewind(stream, disposeOrgStreamIfConverted: !leaveOpen);
            // IsGZipStream resets a seekable stream to position 0, so it is read from its start.
            // leaveOpen only applies to the caller's own stream; an intermediate MemoryStream or
            // SeekableTempStream is always closed by the decompressor or the reader.
            var readStream = IsGZipStream(seekableStream) 
                                    ?  DecompressGzip(seekableStream, leaveInputStreamOpen: seekableStream == stream ? leaveOpen : false) 
                                    : seekableStream;

            using (var sr = new StreamReader(readStream, encoding ?? Encoding.UTF8,
                        detectEncodingFromByteOrderMarks: detectEncodingFromByteOrderMarks,
                        bufferSize: 1024,
                        leaveOpen: readStream == stream ? leaveOpen : false))
            {
                return sr.ReadToEnd();
            }
        }  

        public static string ExtractFileNameFromContentDispositionHeader(string contentDisposition) { 
            // Takes the first segment that starts with "filename", for example when both
            // filename and filename* are present.
            var fileString = contentDisposition
                                ?.Split(new char[] { ';' })
                                .FirstOrDefault(s => s.TrimStart().StartsWithIgnoreCaseOpt("filename"));

            var fileName = fileString
                                ?.Split(new char[] { '='})
                                .Last().Trim() // file name
                                .UnDoubleQuote();

            return fileName == null 
                        ? fileName 
                        : HttpUtility.UrlDecode(fileName); // UrlDecode because fileNames can contain spaces which are encoded by %20";
        }    
        
        public static byte[] StreamToByteArray(Stream stream)
        {
            byte[] bytes = null;
            using (var ms = new MemoryStream())
            {
                // Copies from the current position to the end; a seekable stream is put back where
                // it was, and a non-seekable one is left consumed.
                var originalStreamPosition = stream.CanSeek ? stream.Position : 0L;
                stream.CopyTo(ms);
                bytes = new byte[ms.Length];

                ms.Seek(0, SeekOrigin.Begin);
                ms.Read(bytes, 0, (int)ms.Length);

                // Restore the original stream position, if stream can seek
                if (stream.CanSeek)
                    stream.Seek(originalStreamPosition, SeekOrigin.Begin);
            }

            return bytes;
        }

        public static string DecompressGzip(byte[] inputBytes, Encoding encoding)
        {
            MemoryStream inputStream = null;
            SeekableTempStream decompressedStream = null;

            try
            {
                inputStream = new MemoryStream(inputBytes);
                // Requires the SeekableTempStream to expose a memory buffer, otherwise an
                // IOException is thrown, and rejects output longer than int.MaxValue bytes;
                // decoding stops at Length rather than at the end of the buffer.
                decompressedStream = DecompressGzip(inputStream);

                if(decompressedStream.GetBufferIfMemoryStream() == null)
                    throw new IOException("SeekableTempStream() did not provide its backing store as a memory stream.");
                if(decompressedStream.Length > int.MaxValue)
                    throw new ArgumentOutOfRangeException("inputBytes.Length", "Encoding does not currently support conversion beyond "+int.MaxValue.ToString()+" bytes.");

                return encoding.GetString(decompressedStream.GetBufferIfMemoryStream(), 0, (int)decompressedStream.Length);
            }
            finally
            {
                if (inputStream != null)
                    inputStream.Dispose();

                if (decompressedStream != null)
                    decompressedStream.Dispose();
            }
        }

        public static string ConvertPossiblyCompressedBytesToString(byte[] bytes, Encoding encoding)
        {
            // Bytes that start with the gzip header are decompressed before decoding, and all
            // others, including arrays shorter than two bytes, are decoded as they are.
            if (!IsGzipByteArray(bytes))
                return encoding.GetString(bytes, 0, bytes.Length);
            
            return DecompressGzip(bytes, encoding);
        }

        public static T DeserializeFromBase64StringCompressedDataContract<T>(string base64)
        {
            return DeserializeFromCompressedDataContractBytes<T>(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// Reverses SerializeUtil.SerializeToCompressedBytesUsingDataContract by gunzipping and
        /// then reading DataContract XML as T; input that is not gzip makes the decompression
        /// throw.
        /// </summary>
        public static T DeserializeFromCompressedDataContractBytes<T>(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            using (var decompressedStream = DecompressGzip(ms))
            {
                DataContractSerializer dcs = new DataContractSerializer(typeof(T));
                return (T)dcs.ReadObject(decompressedStream);
            }
        }

        public static bool IsGzipByteArray(byte[] bytes)
        {
            return bytes != null && bytes.Length >= 2 && bytes[0] == 31 && bytes[1] == 139;
        }

        public static bool IsGZipStream(Stream seekableStream)
        {
            // Needs a stream with Length and Position. Shorter than two bytes returns false and
            // leaves the position untouched; otherwise the header is read from position 0, and the
            // stream is always left at 0.
            if (seekableStream.Length < 2) return false;
            
            seekableStream.Position = 0;
            var bFirst = (byte)seekableStream.ReadByte();
            var bSecond = (byte)seekableStream.ReadByte();
            seekableStream.Position = 0;

            return bFirst == 31 && bSecond == 139; // 1F8B GZip compressed bytes
        }

        public static T Deserialize<T>(string xml, Encoding encodingOpt = null)
        {
            using (Stream ms = new MemoryStream())
            using (var sw = new StreamWriter(ms, encodingOpt ?? Encoding.UTF8))
            {
                sw.Write(xml);
                sw.Flush();
                ms.Position = 0;

                return (T)(new DataContractSerializer(typeof(T))).ReadObject(ms);
            } 
        }


        public static T DeserializeDataContract<T>(string xmlPath, Encoding encodingOpt = null)
        {
            if (encodingOpt == null)
                encodingOpt = Encoding.UTF8;

            using (var sr = new StreamReader(xmlPath, encodingOpt))
            {
                // ReadObject takes the raw BaseStream, so the XML reader picks the encoding from
                // the file's bytes and declaration.
                return (T)(new DataContractSerializer(typeof(T))).ReadObject(sr.BaseStream);
            }
        }

        /// <summary>
        /// Disposes the inputStream once the serializer completes.
        /// </summary>
        public static T DeserializeDataContract<T>(Stream inputStream)
        {
            using (inputStream)
            {
                return (T)(new DataContractSerializer(typeof(T))).ReadObject(inputStream);
            }
        }
        
        /// <summary>
        /// Copies no more than maxChars from the given stream while not throwing an exception for size > maxChars.
        /// The size of the returned string will be <= maxChars.
        /// </summary>
        public static string ReadLengthLimitedStringFromStream(Stream stream, int maxChars, bool seekToBeginning = true)
        {
            if(seekToBeginning)
                stream.Position = 0;

            var chars = new char[maxChars];
            int charsRead = 0;
            // Disposing the reader closes the stream. With maxChars 5 over 'abcdefg' the loop
            // returns 'abcde' and stops; maxChars 0 returns an empty string.
            using (var streamReader = new StreamReader(stream))
            {
                while(!streamReader.EndOfStream && maxChars-charsRead>0)
                {
                    var readChars = streamReader.Read(chars, index: charsRead, count: maxChars-charsRead);
                    if (readChars >= 0)
                        charsRead += readChars;
                }
            }

            return new string(chars, 0, charsRead);
        }

        
        public static List<string> ListZipContents(string zipFile, bool fullNames = false)
        {
            // Entries keep archive order; with fullNames the path inside the archive is kept,
            // otherwise only the name part, which is empty for directory entries.
            using (var archive = ZipFile.OpenRead(zipFile))
                return archive.Entries
                                .Select(e => fullNames ? e.FullName : e.Name)
                                .ToList();
        }

        public static T DeserializeFromJsonString<T>(string json)
        {
            // Input that passes the IsNullOrEmpty check returns default(T) without deserializing;
            // other input is encoded as UTF-8 for DataContractJsonSerializer.
            if (json.IsNullOrEmpty())
                return default(T);

            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                var deserializer = new DataContractJsonSerializer(typeof(T));
                var obj= (T)deserializer.ReadObject(ms);
                ms.Close();

                return obj;
            }
        }

        public static string ReadAllTextNonLocking(string path)
        {
            // FileShare.ReadWrite lets the open succeed while others hold the file open for
            // writing; text is UTF-8 unless a byte order mark says otherwise.
            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var streamReader = new StreamReader(fileStream, detectEncodingFromByteOrderMarks: true))
                return streamReader.ReadToEnd();
        }
    }
}
