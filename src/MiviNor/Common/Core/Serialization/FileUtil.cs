/*
 * File and stream helpers for comparing and fingerprinting content. They produce MD5 hex digests
 * of files, streams and byte arrays, optionally after gzip decompression through DeserializeUtil
 * or after stripping whitespace, and compare lengths and bytes. ComputeMd5 restores a seekable
 * stream's prior position, and StreamsAreEqual rewinds both seekable streams to the start. Other
 * helpers find embedded resources, write streams to disk with cleanup, delete files with retries,
 * check that a folder is writable and sniff a file's line terminator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Core.Serialization
{
    public class FileUtil
    {   
        public static bool FileContainsTokens(string pathName, List<string> tokens)
        {
            // Reads the whole file into memory and returns true only when every token occurs, with
            // ordinal, case-sensitive matching; an empty token list gives true.
            string fileText = File.ReadAllText(pathName);

            foreach (var token in tokens)
            {
                if (!fileText.Contains(token))
                    return false;
            }

            return true;
        }

        public static long FileLengthsDifference(string orgFile, string newFile, bool ignoreWhitespace)
        {
            long orgSize;
            long newSize;
            // The result is positive when newFile is larger. With ignoreWhitespace, characters are
            // counted rather than bytes: a 10-byte file holding 'a b\r\nc d\r\n' counts 4.
            if (ignoreWhitespace)
            {
                orgSize = FileLengthIgnoringWhitespace(orgFile);
                newSize = FileLengthIgnoringWhitespace(newFile);
            }
            else
            {
                orgSize = new FileInfo(orgFile).Length;
                newSize = new FileInfo(newFile).Length;       
            }

            return newSize - orgSize;
        }

        public static long FileLengthIgnoringWhitespace(string pathName)
        {
            var b = new char[8092];
            long size = 0;
            // The file is decoded as UTF-8, or by its byte order mark, in 8092-char blocks, so a
            // multi-byte character counts once.
            using (var stream = new StreamReader(File.OpenRead(pathName)))
            {
                int len;
                while ((len = stream.ReadBlock(b, 0, 8092)) > 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        if (!char.IsWhiteSpace(b[i]))
                            size++;
                    }
                }
            }
            return size;
        }

        public static string ComputeFileMd5(string pathName, bool uncompressIfNeeded = false, string tempDirIfLargeOpt = null)
        {
            // FileShare.ReadWrite allows hashing a file that others still have open for writing.
            using (var stream = File.Open(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return ComputeMd5(stream, uncompressIfNeeded, tempDirIfLargeOpt);
            }
        }

        public static string ComputeMd5(Stream stream, bool uncompressIfNeeded = false, string tempDirIfLargeOpt = null)
        {
            using (var md5 = MD5.Create())
            {
                // Hashing reads to the end, so a seekable stream's starting position is saved and
                // restored afterwards; a non-seekable stream is left consumed.
                var postMD5Position = stream.CanSeek ? (long?)stream.Position : null;
                byte[] hash = null;

                if(uncompressIfNeeded)
                {
                    if(!stream.CanSeek)
                        throw new ArgumentOutOfRangeException("uncompressIfNeeded", uncompressIfNeeded, "Stream must be seekable when 'uncompressIfCompressedFirst' is true.");

                    // IsGZipStream rewinds to 0, so in this branch the whole stream is hashed,
                    // whereas without uncompressIfNeeded hashing starts at the caller's position.
                    if (DeserializeUtil.IsGZipStream(stream))
                    {
                        // leaveInputStreamOpen keeps the caller's stream usable for the position
                        // restore; the hash is taken over the decompressed bytes, so a gzipped
                        // file and its plain content hash alike.
                        using (var uncompressedStream = DeserializeUtil.DecompressGzip(stream, leaveInputStreamOpen:true, tempDirIfLargeOpt:tempDirIfLargeOpt))
                        {
                            hash = md5.ComputeHash(uncompressedStream);
                        }   
                    }
                }

                hash = hash ?? md5.ComputeHash(stream);  // Uncompressed hash - either originally uncompressed or just test the compressed stream as is.

                var sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    // Each byte becomes two lowercase hex characters, giving a 32-character
                    // digest.
                    sb.Append(b.ToString("x2"));
                }

                if (postMD5Position.HasValue)
                    stream.Seek(postMD5Position.Value, SeekOrigin.Begin);

                return sb.ToString();
            }
        }

        public static string ComputeMd5(byte[] bytes)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(bytes);

                var sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        public static string GetFileMd5IgnoringWhitespace(string pathName)
        {
            // Non-whitespace characters are re-encoded through a StreamWriter (UTF-8 without byte
            // order mark) and then hashed, so files that differ only in spaces, tabs or line
            // endings get the same digest.
            using (var stream = new MemoryStream((int)new FileInfo(pathName).Length))
            using(var sw = new StreamWriter(stream))
            {
                var b = new char[8092];

                using (var reader = new StreamReader(File.OpenRead(pathName)))
                {
                    int len;
                    while ((len = reader.ReadBlock(b, 0, 8092)) > 0)
                    {
                        for (int i = 0; i < len; i++)
                        {
                            var ch = b[i];
                            if (!char.IsWhiteSpace(ch)) 
                                sw.Write(ch);
                        }
                    }
                }

                // Flushing pushes buffered characters into the MemoryStream before the rewind;
                // without it the tail of the text would not be hashed.
                sw.Flush();
                stream.Seek(0, SeekOrigin.Begin);
                return ComputeMd5(stream);
            }
        }

        public static bool HasSameSignitureMd5(string orgFile, string newFile, bool ignoreWhitespace)
        {
            string orgMd5, newMd5;

            // With ignoreWhitespace both files go through GetFileMd5IgnoringWhitespace; otherwise
            // raw bytes are hashed without any decompression.
            if (ignoreWhitespace)
            {
                orgMd5 = GetFileMd5IgnoringWhitespace(orgFile);
                newMd5 = GetFileMd5IgnoringWhitespace(newFile);
            }
            else
            {
                orgMd5 = ComputeFileMd5(orgFile);
                newMd5 = ComputeFileMd5(newFile);
            }

            return (orgMd5 == newMd5);
        }

        public static Stream CreateStreamFromEmbeddedResource(
            Assembly assembly,
            string fileName,
            string optNamespace = null
        )
        {
            string resourceFile;
            // With a namespace the resource name must equal namespace + '.' + fileName; without
            // one, any name containing fileName matches. More than one match makes SingleOrDefault
            // throw InvalidOperationException.
            if (!string.IsNullOrEmpty(optNamespace))
            {
                resourceFile = assembly.GetManifestResourceNames()
                    .Where(f => f == optNamespace + "." + fileName).SingleOrDefault();
            }
            else
            {
                resourceFile = assembly.GetManifestResourceNames()
                    .Where(f => f.Contains(fileName)).SingleOrDefault();
            }

            if (resourceFile == null)
                throw new FileNotFoundException(
                    "Unable to locate embedded resource file '" + fileName +
                    "'.  The file should be included within the project and its 'BuildAction' set to 'EmbeddedResource'.");

            return assembly.GetManifestResourceStream(resourceFile);
        }

        public static long GetStreamByteCount(Stream stream)
        {
            // Length is the total size, whatever the current position; a non-seekable stream is
            // read to the end and counted, which consumes it.
            if (stream.CanSeek) // Easy
                return stream.Length;


            long totalBytesRead = 0;
            var buffer = new byte[8192];
            int bytesRead;
            do
            {
                bytesRead = stream.Read(buffer, 0, 8192);
                totalBytesRead += bytesRead;
            } while (bytesRead > 0);

            return totalBytesRead;
        }

        public static void WriteStreamToFile(Stream streamToWriteOut, string filePath)
        {
            try
            {
                // Copies from streamToWriteOut's current position. On failure the partial file is
                // deleted with retries before the original exception is rethrown, and any error
                // from the delete is not reported.
                using (var fs = File.Create(filePath))
                    streamToWriteOut.CopyTo(fs);
            }
            catch
            {
                SafelyDeleteFileWithRetry(filePath);
                throw;
            }
        }

        public static bool StreamsAreEqual(Stream first, Stream second)
        {
            // Lengths are compared up front only when both streams can seek; otherwise the loop
            // finds a difference by reading.
            if (first.CanSeek && second.CanSeek && first.Length != second.Length)
                return false;

            // Eight-byte buffers let each pair of chunks be compared as a single Int64.
            const int bufferSize = sizeof(Int64);
            var first_bytes = new byte[bufferSize];
            var second_bytes = new byte[bufferSize];

            var pass = true;
            var eof = false;
            while (!eof)
            {
                var first_read = first.ReadAtLeast(first_bytes, bufferSize, false);
                var second_read = second.ReadAtLeast(second_bytes, bufferSize, false);

                // Each read fills the buffer unless the stream ends, so a short read marks the
                // real end.
                eof = (first_read < bufferSize || second_read < bufferSize);

                // A different read count, such as 8 against 3, ends the loop with the streams
                // judged unequal.
                if ((first_read != second_read) || (BitConverter.ToInt64(first_bytes, 0) != BitConverter.ToInt64(second_bytes, 0)))
                {
                    pass = false;
                    break;
                }
            }

            // Seekable streams are rewound to the start rather than to their earlier positions;
            // non-seekable ones are left consumed.
            if(first.CanSeek && second.CanSeek)
            {
                first.Seek(0, SeekOrigin.Begin);
                second.Seek(0, SeekOrigin.Begin);
            }

            return pass;
        }

        private static List<string> __zipExts = new List<string> { ".zip", ".gzip", ".zipx"};
        public static bool IsZipExt(string fileExtIncludingDot)
        {
            // The extension is compared with EqualsIgnoreCaseOpt against each list entry, so
            // callers pass it with its dot, as in '.zip'.
            return __zipExts.Any( ze => fileExtIncludingDot.EqualsIgnoreCaseOpt(ze));
        }

        public static void CreateDirectoryIfNeededAndTest(string folder, bool doFileCreateDeleteTest = true)
        {
            try
            {
                // The folder is created if missing and, unless the test is turned off, shown to be
                // writable by creating and deleting a uniquely named file. Any failure is wrapped
                // in a MiviNorWebServiceException naming the folder.
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                if (doFileCreateDeleteTest)
                {
                    var fileName = Path.Combine(folder, "CreateDeleteFileTest_" + Guid.NewGuid().ToString() + ".txt");
                    File.Create(fileName).Dispose();
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                throw new MiviNorWebServiceException(
                    string.Format("Problem while initializing cache directory '{0}'", folder),
                    ex, null, LogMessageType.Error);
            }
        }

        public static Exception SafelyDeleteFileWithRetry(string file, int millisBetweenFails = 100, int maxFails = 100)
        {
            Exception lastEx = null;
            // Tries up to maxFails deletes, sleeping after each failure, and returns null on
            // success or the last exception once the attempts run out. The defaults allow 100
            // attempts and about 10 seconds of sleep; maxFails of 0 or less returns null without
            // trying.
            for (int tries = 0; tries < maxFails; tries++)
            {
                try
                {
                    File.Delete(file);
                    return null;
                }
                catch (Exception ex)
                {
                    lastEx = ex;
                    Thread.Sleep(millisBetweenFails);
                }          
            }

            return lastEx;
        }

        /// <summary>
        /// Returns theETX Complaint row terminator in the file
        /// Is currently set to detect \n or \r\n and nothing else 
        /// </summary>
        public static string GetRowTerminatorElseDefault(string sourcePath, bool ignoreAllExceptions = false)
        {
            try
            {
                // Detects the encoding from a byte order mark and samples up to the first 8000
                // characters. CRLF is chosen if it appears anywhere in the sample, else LF, else
                // null.
                using(var f = new StreamReader(sourcePath, true))
                {
                    var sample = new char[8000];
                    f.Read(sample, 0, sample.Length);

                    var sampleText = new String(sample);

                    if (sampleText.Contains("\r\n"))
                        return "\r\n";

                    if (sampleText.Contains("\n"))
                        return "\n";

                    return null;
                }
            }
            catch(Exception)
            {
                // With ignoreAllExceptions set, any error, such as a missing file, yields null
                // instead of propagating.
                if (!ignoreAllExceptions)
                    throw;

                return null;
            }
        }
    }
}
