/*
 * Starts server download tasks for a file and writes the result to the path held in the download
 * info. Each public method builds a TaskDownloadFile with a lambda that takes the response stream
 * and saves it. It then starts the request and returns the task to the caller. Download writes the
 * stream unchanged, while the format methods first inflate it through a DeflateStream. In every
 * case the save callback gets the path and a flag that is true when no stream arrived.
 */
using System;
using System.IO;
using System.IO.Compression;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    public class FileDownloadService
    {
        /// <summary>
        /// Unlike the format methods, this passes the caller's brand and cancelCallback to the
        /// task. It starts the task through Run with the object id cast to int and the requester.
        /// </summary>
        public TaskBase Download(IDownloadFileInfo downloadedFileInfo, Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback, IApplicationSettings applicationSettings, Brand brand = Brand.Pridarel,
            DocumentRequester requester = DocumentRequester.MiviNor, Action cancelCallback = null)
        {
            Logger.WriteLine(Logger.DebugEnum.Files, "Enter for ", downloadedFileInfo.FilePath);
            // The lambda captures downloadedFileInfo and reads FilePath only when the stream is
            // delivered, so the path set at that moment is the one written.
            var task = new TaskDownloadFile(downloadedFileInfo, ApplicationObjectsProvider.Instance,
                stream => SaveFileAndCallback(stream, downloadedFileInfo.FilePath, saveFileCallback),
                null, exceptionCallback, applicationSettings, brand, cancelCallback);
            task.Run((int)downloadedFileInfo.ObjectId, requester);
            return task;
        }

        /// <summary>
        /// The assembly methods all decompress the response before saving, whatever the zipped flag
        /// says. The trailing true passed to each download call is common to all of them. The brand
        /// is fixed to Pridarel, and cancelCallback is accepted but never forwarded.
        /// </summary>
        public TaskBase DownloadAssemblyAsStep(IDownloadFileInfo downloadedFileInfo, IToolAssembly assembly, bool zipped, Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback, IApplicationSettings applicationSettings,
            ModelComplexity complexity, Action cancelCallback = null)
        {
            var task = new TaskDownloadFile(downloadedFileInfo, ApplicationObjectsProvider.Instance,
                stream => SaveCompressedFileAndCallback(stream, downloadedFileInfo.FilePath, saveFileCallback),
                null, exceptionCallback, applicationSettings, Brand.Pridarel);
            task.DownloadAsStep(assembly, zipped, true, complexity:complexity);
            return task;
        }

        public TaskBase DownloadAssemblyAsSvgProfile(IDownloadFileInfo downloadedFileInfo, IToolAssembly assembly, bool zipped, Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback, IApplicationSettings applicationSettings, Action cancelCallback = null)
        {
            var task = new TaskDownloadFile(downloadedFileInfo, ApplicationObjectsProvider.Instance,
                stream => SaveCompressedFileAndCallback(stream, downloadedFileInfo.FilePath, saveFileCallback),
                null, exceptionCallback, applicationSettings, Brand.Pridarel);
            task.DownloadAsSvgProfile(assembly, zipped, true);
            return task;
        }

        /// <summary>
        /// The brand argument goes to the request itself, while the task is still created with
        /// Brand.Pridarel.
        /// </summary>
        public TaskBase DownloadToolItemObjectAsSvgProfile(IDownloadFileInfo downloadedFileInfo, Brand brand, bool zipped, Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback, IApplicationSettings applicationSettings, Action cancelCallback = null)
        {
            var task = new TaskDownloadFile(downloadedFileInfo, ApplicationObjectsProvider.Instance,
                stream => SaveCompressedFileAndCallback(stream, downloadedFileInfo.FilePath, saveFileCallback),
                null, exceptionCallback, applicationSettings, Brand.Pridarel);
            // The object id is passed as is here, while Download casts it to int.
            task.DownloadToolItemObjectAsSvgProfile(downloadedFileInfo.ObjectId, brand, zipped, true);
            return task;
        }

        public TaskBase DownloadAssemblyAsStl(IDownloadFileInfo downloadedFileInfo, IToolAssembly assembly, bool zipped, double triangulationCoeff, Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback, IApplicationSettings applicationSettings, ModelComplexity? complexity = null, Action cancelCallback = null)
        {
            var task = new TaskDownloadFile(downloadedFileInfo, ApplicationObjectsProvider.Instance,
                stream => SaveCompressedFileAndCallback(stream, downloadedFileInfo.FilePath, saveFileCallback),
                null, exceptionCallback, applicationSettings, Brand.Pridarel);
            // complexity may be null here, unlike the step and drawing methods, and
            // triangulationCoeff goes to the request unchanged.
            task.DownloadAsStl(assembly, zipped, triangulationCoeff, true, complexity);
            return task;
        }

        public TaskBase DownloadAssemblyAsDwg(IDownloadFileInfo downloadedFileInfo, IToolAssembly assembly, bool zipped, Action<string, bool> saveFileCallback, Action<Exception> exceptionCallback, IApplicationSettings applicationSettings, ModelComplexity complexity, TwoDDrawingType drawingType, Action cancelCallback = null)
        {
            var task = new TaskDownloadFile(downloadedFileInfo, ApplicationObjectsProvider.Instance,
                stream => SaveCompressedFileAndCallback(stream, downloadedFileInfo.FilePath, saveFileCallback),
                null, exceptionCallback, applicationSettings, Brand.Pridarel);
            // The drawing format is taken from the target file's extension. For example,
            // "out\part.dwg" gives ".dwg", which is trimmed to "dwg" and parsed into FileType,
            // with FileType.Unknown passed as the fallback. Path.GetExtension returns null only
            // for a null path, which leaves FileType.None.
            var extension = Path.GetExtension(downloadedFileInfo.FilePath);
            var fileType = FileType.None;
            if (extension != null)
                fileType = extension.TrimStart('.').ToEnum<FileType>(null, FileType.Unknown);
            task.DownloadAsDwg(assembly,fileType, zipped, true, complexity:complexity, drawingType:drawingType);
            return task;
        }

        /// <summary>
        /// The payload is inflated as raw Deflate data, not a GZip or zlib wrapper. FileMode.Create
        /// replaces any existing file at the path. Disposing the DeflateStream also closes the
        /// response stream it wraps. If decompression or the write throws, the exception leaves
        /// before the callback runs.
        /// </summary>
        private static void SaveCompressedFileAndCallback(Stream stream, string filePathName, Action<string, bool> saveFileCallback)
        {
            if (stream != null)
            {
                using (var decompressionStream =
                    new DeflateStream(stream, CompressionMode.Decompress))
                {
                    using (var outputFileStream = new FileStream(filePathName, FileMode.Create))
                    {
                        decompressionStream.CopyTo(outputFileStream);
                    }
                }
            }
            // The callback runs after both using blocks, so the file is already flushed and closed
            // when the caller sees it. A null stream writes nothing and reports true.
            saveFileCallback.Invoke(filePathName, stream == null);
        }

        /// <summary>
        /// Unlike the compressed variant, this passes the stream straight to
        /// FileUtil.WriteStreamToFile without its own null check. It then reports the path, with
        /// true when the stream was null.
        /// </summary>
        private static void SaveFileAndCallback(Stream stream, string filePathName, Action<string, bool> saveFileCallback)
        {
            FileUtil.WriteStreamToFile(stream, filePathName);
            saveFileCallback.Invoke(filePathName, stream == null);
        }
    }
}
