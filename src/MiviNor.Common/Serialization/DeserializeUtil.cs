/*
 * Turns bytes, streams, Base64 text and files back into strings or DataContractSerializer objects,
 * undoing gzip where it is present. Gzip input is recognised only by the two-byte magic header
 * 0x1f 0x8b, which lets ConvertPossiblyCompressedBytesToString accept plain and compressed bytes
 * alike. The stream overload of DecompressGzip is the core that the byte-array overload and
 * DeserializeFromCompressedDataContractBytes build on. It returns a rewound MemoryStream that the
 * caller owns and must dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;

namespace MiviNor.Common.Serialization {
    public static class DeserializeUtil {

        /// <summary>
        /// decompresses a gzipped MemoryStream into a new stream.
        /// </summary>
        public static MemoryStream DecompressGzip(Stream inputStream, bool leaveInputStreamOpen = false) {
            // Declared outside the try so the catch and finally can release whatever was created
            // before a failure.
            GZipStream gzipStreamOpt = null;
            MemoryStream decompressedStream = null;
            try {
                // leaveInputStreamOpen is handed to GZipStream, so by default the dispose in
                // finally also closes inputStream.
                gzipStreamOpt = new GZipStream(inputStream, CompressionMode.Decompress, leaveInputStreamOpen);
                decompressedStream = new MemoryStream();
                gzipStreamOpt.CopyTo(decompressedStream);
                // Rewound so callers read the output from the start. On success the caller owns
                // the stream, and it is disposed here only when decompression throws.
                decompressedStream.Seek(0, SeekOrigin.Begin);

                return decompressedStream;
            }
            catch (Exception) {
                decompressedStream?.Dispose();
                throw;
            }
            finally {
                gzipStreamOpt?.Dispose();
            }
        }

        public static byte[] StreamToByteArray(Stream stream) {
            byte[] streamBytes = null;
            using (var ms = new MemoryStream()) {
                // CopyTo starts at the current position, so any bytes before it are left out. A
                // seekable source is moved back afterwards, while a non-seekable one stays
                // consumed.
                var originalPos = stream.CanSeek ? stream.Position : 0L;

                stream.CopyTo(ms);
                streamBytes = new byte[ms.Length];
                ms.Seek(0, SeekOrigin.Begin);
                ms.Read(streamBytes, 0, (int) ms.Length);

                if (stream.CanSeek) {
                    stream.Seek(originalPos, SeekOrigin.Begin);
                }
            }

            return streamBytes;
        }

        /// <summary>
        /// decompresses a gzipped bytes into a string
        /// note: this method pre-reads the whole stream.  DO NOT use if you have really large files to decompress 
        /// or pay the memory cost for it!
        /// </summary>
        public static string DecompressGzip(byte[] inputBytes, Encoding encoding) {
            MemoryStream compressedStream = null;
            MemoryStream decompressedStream = null;
            try {
                compressedStream = new MemoryStream(inputBytes);
                decompressedStream = DecompressGzip(compressedStream);
                // Encoding.GetString takes an int count, which is why the length is checked before
                // the cast below.
                if (decompressedStream.Length > int.MaxValue) {
                    throw new ArgumentOutOfRangeException("inputBytes.Length", "Encoding does not currently support conversion beyond " + int.MaxValue + " bytes.");
                }
                // GetBuffer returns the whole underlying array, which can be longer than the data,
                // so the count is limited to Length. This avoids the copy that ToArray makes.
                return encoding.GetString(decompressedStream.GetBuffer(), 0, (int) decompressedStream.Length);
            }
            finally {
                compressedStream?.Dispose();
                decompressedStream?.Dispose();
            }

        }

        /// <summary>
        /// deserialize a byte[] into a string whether it is compressed or not
        /// </summary>
        public static string ConvertPossiblyCompressedBytesToString(byte[] bytes, Encoding encoding) {
            // For example, {0x1f, 0x8b, ...} is gunzipped before decoding, while UTF-8 "ab", which
            // is {0x61, 0x62}, is decoded as it is.
            if (IsGzipByteArray(bytes)) {
                return DecompressGzip(bytes, encoding);
            }
            else {
                return encoding.GetString(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// deserializes a base-64 encoded string of gzip compressed data contract xml
        /// into the original data contract serializable object of type T
        /// </summary>
        public static T DeserializeFromBase64StringCompressedDataContract<T>(string base64) {
            var base64Bytes = Convert.FromBase64String(base64);
            return DeserializeFromCompressedDataContractBytes<T>(base64Bytes);
        }

        /// <summary>
        /// deserializes gzip compressed data contract bytes back to native C# object
        /// </summary>
        public static T DeserializeFromCompressedDataContractBytes<T>(byte[] bytes) {
            using (var ms = new MemoryStream(bytes)) {
                // DecompressGzip closes ms by default, and the outer using then disposes it again,
                // which a MemoryStream allows.
                using (MemoryStream decompressedStream = DecompressGzip(ms)) {
                    var serializer = new DataContractSerializer(typeof(T));
                    return (T) serializer.ReadObject(decompressedStream);
                }
            }
        }

        public static bool IsGzipByteArray(byte[] bytes) {
            // Null input and arrays shorter than two bytes count as not compressed.
            return bytes != null && bytes.Length >= 2 && bytes[0] == 0x1f && bytes[1] == 0x8b;
        }

        public static bool IsGZipStream(Stream seekableStream) {
            // Needs a seekable stream because Length and Position are used. It always leaves the
            // stream at position 0, not at the position it had before the call.
            if (seekableStream.Length < 2) {
                return false;
            }
            seekableStream.Position = 0;
            var byte1 = (byte) seekableStream.ReadByte();
            var byte2 = (byte) seekableStream.ReadByte();
            seekableStream.Position = 0;

            return (byte1 == 0x1f && byte2 == 0x8b);
        }

        public static T Deserialize<T>(string xml, Encoding encodingOpt = null) {
            using (Stream xmlStream = new MemoryStream()) {
                using (var writer = new StreamWriter(xmlStream, encodingOpt ?? Encoding.UTF8)) {
                    writer.Write(xml);
                    writer.Flush();
                    xmlStream.Position = 0;
                    // The serializer reads inside the writer's using block because disposing the
                    // writer also closes xmlStream.
                    var serializer = new DataContractSerializer(typeof(T));

                    return (T) serializer.ReadObject(xmlStream);
                }
            }
        }

        public static T DeserializeDataContractXmlFile<T>(string xmlPath, Encoding encodingOpt = null) {
            using (var reader = new StreamReader(xmlPath, encodingOpt ?? Encoding.UTF8)) {
                var serializer = new DataContractSerializer(typeof(T));

                return (T) serializer.ReadObject(reader.BaseStream);
            }
        }

        /// <summary>
        /// read up to maxChars characters from a stream.
        /// </summary>
        /// <param name="seekToBeginning">if true will rewind to the beginning of the stream, defaults true</param>
        public static string ReadLengthLimitedStringFromStream(Stream stream, int maxChars, bool seekToBeginning = true) {

            if (seekToBeginning) {
                stream.Position = 0;
            }
            // One Read may return fewer characters than asked, so the loop continues until
            // maxChars characters are collected or the stream ends. For example, maxChars 10 on a
            // 4-character stream stops at EndOfStream and returns those 4 characters.
            char[] buffer = new char[maxChars];
            int totalCharsRead = 0;
            // Disposing this StreamReader also closes the stream that was passed in, so the caller
            // cannot reuse it afterwards.
            using (var sreader = new StreamReader(stream)) {
                while ((!sreader.EndOfStream) && maxChars - totalCharsRead > 0) {

                    int charsRead = sreader.Read(buffer, totalCharsRead, maxChars - totalCharsRead);
                    if (charsRead >= 0) {
                        totalCharsRead += charsRead;
                    }

                }
            }
            return new string(buffer, 0, totalCharsRead);
        }

    }
}
