using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

using MiviNor.Common.Core;
using MiviNor.Common.Exceptions;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Serialization {
    public class FileUtil {
        private static List<string> __zipExts = new List<string> { ".zip", ".gzip", ".zipx" };

        /// <summary>
        /// Checks whether a file contains a list of tokens.
        /// </summary>
        public static bool FileContainsTokens(string pathName, List<string> tokens) {
            // Reads the whole file into memory; an empty token list returns true.
            string fileText = File.ReadAllText(pathName);
            foreach (var token in tokens) {
                if (!fileText.Contains(token)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// returns the number of bytes different between a new file and the original file.
        /// return value > 0 implies the new file contains more bytes than the old file.  
        /// </summary>
        public static long FileLengthsDifference(string orgFile, string newFile, bool ignoreWhitespace) {
            long newFileLen, orgFileLen;
            if (ignoreWhitespace) {
                orgFileLen = FileLengthIgnoringWhitespace(orgFile);
                newFileLen = FileLengthIgnoringWhitespace(newFile);
            }
            else {

                orgFileLen = new FileInfo(orgFile).Length;
                newFileLen = new FileInfo(newFile).Length;
            }
            return newFileLen - orgFileLen;
        }

        /// <summary>
        /// counts the total number of non-white space characters in the file
        /// </summary>
        public static long FileLengthIgnoringWhitespace(string pathName) {
            // The buffer is 8092 chars, and the same size is passed to ReadBlock below.
            char[] buffer = new char[8092];
            long totalCharsRead = 0;
            using (var srdr = new StreamReader(File.OpenRead(pathName))) {
                int charsRead;
                while ((charsRead = srdr.ReadBlock(buffer, 0, 8092)) > 0) {
                    for (int ii = 0; ii < charsRead; ii++) {
                        if (char.IsWhiteSpace(buffer[ii])) {
                            continue;
                        }
                        totalCharsRead++;
                    }
                }
            }
            return totalCharsRead;
        }

        /// <summary>
        /// FileShare.ReadWrite lets the hash be taken while another process still has the file open
        /// for writing.
        /// </summary>
        public static string GetFileMd5(string pathName) {
            using (FileStream file = File.Open(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                return GetStreamMd5(file);
            }
        }

        /// <summary>
        /// Hashes from the stream's current position. The result is lowercase hex, 32 characters
        /// for the 16-byte MD5.
        /// </summary>
        public static string GetStreamMd5(Stream stream) {
            using (var md5 = MD5.Create()) {
                var sb = new StringBuilder();
                var hash = md5.ComputeHash(stream);
                foreach (var b in hash) {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        public static string GetFileMd5IgnoringWhitespace(string pathName) {
            // The capacity is only a size hint taken from the file length; the MemoryStream grows
            // if it needs to.
            using (MemoryStream memStr = new MemoryStream((int) new FileInfo(pathName).Length))
            using (var swriter = new StreamWriter(memStr)) {
                char[] buffer = new char[8092];
                using (var srdr = new StreamReader(File.OpenRead(pathName))) {
                    int charsRead;
                    while ((charsRead = srdr.ReadBlock(buffer, 0, 8092)) > 0) {
                        for (int ii = 0; ii < charsRead; ii++) {
                            char c = buffer[ii];
                            if (char.IsWhiteSpace(c)) {
                                continue;
                            }
                            // Non-whitespace chars are written back out with the StreamWriter's
                            // default UTF-8 encoding, so the hash covers those bytes and not the
                            // file's original encoding.
                            swriter.Write(c);
                        }
                    }
                }
                // The flush must come before the rewind, or buffered chars would be missing from
                // the hash.
                swriter.Flush();
                memStr.Seek(0, SeekOrigin.Begin);
                return GetStreamMd5(memStr);
            }
        }

        /// <summary>
        /// With ignoreWhitespace, files that differ only in spacing or line endings compare as
        /// equal.
        /// </summary>
        public static bool HasSameSignitureMd5(string orgFile, string newFile, bool ignoreWhitespace) {
            string orgMd5;
            string newMd5;
            if (ignoreWhitespace) {
                orgMd5 = GetFileMd5IgnoringWhitespace(orgFile);
                newMd5 = GetFileMd5IgnoringWhitespace(newFile);
            }
            else {
                orgMd5 = GetFileMd5(orgFile);
                newMd5 = GetFileMd5(newFile);
            }
            return orgMd5 == newMd5;
        }

        /// <summary>
        /// reads the manifest resource stream of the provided assembly for a given file.  The file should be set with a 
        /// build action of "Embedded Resource".  Does a trivial search for file name following any possible namespaces/folders
        /// Note that if the file is just called Program.cs you may incorrectly retrieve a different file.
        /// You can Specify there are more than one file in the project set to "Embedded Resource" 
        /// by passing a namespace argument into the method 
        /// </summary>
        public static Stream CreateStreamFromEmbeddedResource(Assembly assembly, string fileName, string optNamespace =  null) {
            string resourceName;
            if (!string.IsNullOrEmpty(optNamespace)) {
                // With a namespace the full resource name must match exactly. Without one any name
                // containing fileName matches, and more than one match makes SingleOrDefault
                // throw.
                resourceName = assembly.GetManifestResourceNames().Where(f => (f == (optNamespace + "." + fileName))).SingleOrDefault();
            }
            else {
                resourceName = assembly.GetManifestResourceNames().Where(f => (f.Contains(fileName))).SingleOrDefault();
            }

            if (resourceName == null){
                throw new FileNotFoundException("Unable to locate embedded resource file '"+fileName+"'.  The file should be included within the project and its 'BuildAction' set to 'EmbeddedResource'.");
            }
            return assembly.GetManifestResourceStream(resourceName);
        }

        /// <summary>
        /// A non-seekable stream is drained to count its bytes, so afterwards it cannot be read
        /// again.
        /// </summary>
        public static long GetStreamByteCount(Stream stream) {
            if (stream.CanSeek) {
                return stream.Length;
            }

            long totalBytes = 0;
            byte[] buffer = new byte[8192];
            int bytesRead;
            do {
                bytesRead = stream.Read(buffer, 0, 8192);
                totalBytes += bytesRead;
            } while (bytesRead > 0);
            return totalBytes;
        }

        /// <summary>
        /// write a stream to a file path
        /// </summary>
        public static void WriteStreamToFile(Stream streamToWriteOut, string filePath) {
            // Copies from the source's current position; FileMode.Create replaces any existing
            // file.
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write)) {
                var buffer = new byte[1046];
                int numBytesRead = streamToWriteOut.Read(buffer, 0, 1046);
                while (numBytesRead > 0) {
                    fileStream.Write(buffer, 0, numBytesRead);
                    numBytesRead = streamToWriteOut.Read(buffer, 0, 1046);
                }
                fileStream.Flush();
            }
        }

        /// <summary>
        /// write a stream to a file path
        /// </summary>
        public static void WriteStreamToFileSimple(Stream source, string filePath) {
            using (var fileStream = new FileStream(filePath, FileMode.Create)) {
                using (StreamWriter writer = new StreamWriter(fileStream)) {
                    // Seekable sources are rewound, so the whole content is always written, unlike
                    // WriteStreamToFile.
                    if (source.CanSeek) {
                        source.Position = 0;
                    }
                    source.CopyTo(writer.BaseStream);
                    writer.Flush();
                }
            }
        }


        /// <summary>
        /// returns true if the extension (including dot) is one of the known zip extensions
        /// </summary>
        public static bool IsZipExt(string fileExtIncludingDot) {
            // The extension must include the dot, e.g. ".zip"; a null argument is handed straight
            // to EqualsIgnoreCaseOpt.
            return __zipExts.Any(ze => fileExtIncludingDot.EqualsIgnoreCaseOpt(ze));
        }

        /// <summary>
        /// create a folder tree if needed and try to create and delete a dummy file to verify
        /// we have all the needed write privelages
        /// </summary>
        public static void CreateDirectoryIfNeededAndTest(string folder, bool doFileCreateDeleteTest = true) {
            try {
                if (!Directory.Exists(folder)) {
                    Directory.CreateDirectory(folder);
                }
                if (doFileCreateDeleteTest) {
                    // A GUID in the name keeps concurrent checks from colliding on the same test
                    // file.
                    string fileNameToCreateAndStripEx = Path.Combine(folder, "CreateDeleteFileTest_" + Guid.NewGuid().ToString() + ".txt");
                    File.Create(fileNameToCreateAndStripEx).Dispose();
                    File.Delete(fileNameToCreateAndStripEx);
                }
            }
            catch (Exception exc) {
                // Any failure, whether creating the folder or the write test, is wrapped as a
                // fatal error.
                throw new MiviNorWebServiceException(string.Format("Problem while initializing cache directory '{0}'", folder), exc, null, LogMessageType.FatalError);
            }
        }

        /// <summary>
        /// Returns null on success or the last exception once maxFails attempts fail; it never
        /// throws. With the defaults it can block for about 10 seconds (100 × 100 ms).
        /// </summary>
        public static Exception SafelyDeleteFileWithRetry(string file, int millisBetweenFails = 100, int maxFails = 100) {
            Exception lastExc = null;
            for (int ii = 0; ii < maxFails; ii++) {
                try {
                    File.Delete(file);
                    return null;
                }
                catch (Exception exc) {
                    lastExc = exc;
                    Thread.Sleep(millisBetweenFails);
                }
            }
            return lastExc;
        }
    }

}
