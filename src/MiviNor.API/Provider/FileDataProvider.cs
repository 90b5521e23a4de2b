/*
 * Turns tool-assembly download requests into background download tasks and writes the results to
 * disk. Each assembly method builds a TaskDownloadAssembly from the shared application objects and
 * settings. It passes a callback that inflates the returned Deflate stream into the target file
 * and then reports the path and a flag to the caller, and it passes the caller's exception
 * callback through to the task. The STEP, STL and DWG variants differ only in the download call
 * and its arguments. The DWG one also derives a file type from the target path's extension.
 */
using System;
using System.IO;
using System.IO.Compression;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Tasks;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;

namespace MiviNor.API.Provider
{
    public class FileDataProvider : DataProviderBase, IFileDataProvider
    {
        #region Local variables

        private IFileServiceClientWrapper _fileClient;
        private IToolAssemblyClientWrapper _assemblyClient;
        #endregion

        #region Constructors

        /// <summary>
        /// The settings go to the base class and are read back as AppSettings when each download
        /// task is built.
        /// </summary>
        public FileDataProvider(IFileServiceClientWrapper fileClient, IToolAssemblyClientWrapper assemblyClient,
            IApplicationSettings applicationSettings)
            : base(applicationSettings)
        {
            this._fileClient = fileClient;
            this._assemblyClient = assemblyClient;
        }

        #endregion

        #region IFileDataProvider


        public void Download(int fileId, string filePathName, Action<string, bool> saveFileCallback,
            Action<Exception> exceptionCallback,
            DocumentRequester requester = DocumentRequester.McudCore)
        {
        }

        public void DownloadAssemblyAsStep(IToolAssembly assembly, bool zipped, string filePathName,
            Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback,
            ModelComplexity complexity)
        {
            // The lambda captures the target path and the caller's callback, so the task only has
            // to hand back a stream. Null is passed for the second handler slot.
            TaskDownloadAssembly task = new TaskDownloadAssembly(ApplicationObjectsProvider.Instance,
                (stream) => SaveCompressedFileAndCallback(stream, filePathName, saveFileCallback),
                null,
                exceptionCallback, AppSettings);

            task.DownloadAsStep(assembly, zipped, true, false, complexity);
        }

        public void DownloadAssemblyAsStl(IToolAssembly assembly, bool zipped, double triangulationCoeff,
            string filePathName,
            Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback,
            ModelComplexity? complexity = null)
        {
            // Built the same way as the STEP task. The complexity here is optional and is
            // forwarded as null when the caller omits it.
            TaskDownloadAssembly task = new TaskDownloadAssembly(ApplicationObjectsProvider.Instance,
                (stream) => SaveCompressedFileAndCallback(stream, filePathName, saveFileCallback),
                null,
                exceptionCallback, AppSettings);

            task.DownloadAsStl(assembly, zipped, triangulationCoeff, true, complexity);
        }

        public void DownloadAssemblyAsDwg(IToolAssembly assembly, bool zipped, string filePathName,
            Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback,
            ModelComplexity complexity,
            TwoDDrawingType drawingType)
        {
            TaskDownloadAssembly task = new TaskDownloadAssembly(ApplicationObjectsProvider.Instance,
                (stream) => SaveCompressedFileAndCallback(stream, filePathName, saveFileCallback),
                null,
                exceptionCallback, AppSettings);

            // Path.GetExtension gives null only for a null path, which leaves the type NotDefined.
            // Otherwise the leading dot is trimmed, so "part.dwg" yields "dwg" before ToEnum turns
            // it into a FileType.
            string ext = Path.GetExtension(filePathName);
            FileType fileType = FileType.NotDefined;
            if (ext != null)
            {
                fileType = ext.TrimStart('.').ToEnum<FileType>();
            }

            task.DownloadAsDwg(assembly, fileType, zipped, true, false, complexity, drawingType);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Inflates a raw Deflate stream into filePathName and then calls the callback. The stream
        /// has no zlib or gzip header. The bool passed back is true when no stream arrived, and in
        /// that case no file is written or touched.
        /// </summary>
        private static void SaveCompressedFileAndCallback(Stream stream, string filePathName,
            Action<string, bool> saveFileCallback)
        {
            if (stream != null)
            {
                // Disposing the DeflateStream also disposes the incoming stream, because leaveOpen
                // is not set, so the caller must not reuse it afterwards.
                using (DeflateStream uncompress = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    // FileMode.Create overwrites an existing file of the same name instead of
                    // failing.
                    using (FileStream outputStream = new FileStream(filePathName, FileMode.Create))
                    {
                        uncompress.CopyTo(outputStream);
                    }
                }
            }

            // This runs after both using blocks have closed. The file is therefore flushed and
            // released before the caller is told its path.
            saveFileCallback(filePathName, stream == null);
        }

        private static void SaveFileAndCallback(Stream stream, string filePathName,
            Action<string, bool> saveFileCallback)
        {
            FileUtil.WriteStreamToFile(stream, filePathName);
            saveFileCallback(filePathName, stream == null);
        }

        #endregion
    }
}
