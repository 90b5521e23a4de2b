/*
 * Turns a response body into a seekable stream positioned at zero, inflating gzip content in
 * memory unless NoManualDecompression is set. The public overload reads that switch and the
 * response's UnzipContent flag, then passes the raw stream to the private overload, which buffers
 * it fully before deciding. GenerateStreamFromString builds a readable in-memory stream from text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;

namespace MiviNor.Client.Services.Remote
{
    public static class CompressionHelper
    {
    
        /// <summary>
        /// When true, bodies are returned as the transport delivers them, neither buffered nor
        /// inflated.
        /// </summary>
        public static bool NoManualDecompression { get; set; }


        public static Stream DecompressResponseStreamIfNeeded(IWebResponse webResponse)
        {
            if (NoManualDecompression) 
            {
                return webResponse.GetResponseStream();
            }
            bool shouldUnzip = webResponse.UnzipContent;
            return DecompressResponseStreamIfNeeded(shouldUnzip, webResponse.GetResponseStream());
        }

        private static Stream DecompressResponseStreamIfNeeded(bool isGZipped, Stream responseStream)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // Copying first makes the result seekable and lets an empty body be detected by
                // its length.
                responseStream.CopyTo(ms);
                ms.Position = 0;
                if (ms.Length <= 0)
                {
                    return new MemoryStream();
                }
                Stream stream;
                if (isGZipped)
                {
                    stream = new GZipStream(ms, CompressionMode.Decompress);
                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    memoryStream.Position = 0;
                    stream = memoryStream;
                }
                else
                {
                    stream = ms;
                }
                return stream;
            }
            catch (Exception ex)
            {
                // Any read or decompression failure is passed on to the caller.
                throw;
            }
        }

        public static MemoryStream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the stream it wraps.
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
