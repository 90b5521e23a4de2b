/*
 * Downloads a tool assembly's mesh into the local model cache and records where it was written.
 * GetModel asks the cache for the last write time of any usable copy and passes it to the download
 * call. When a non-empty stream comes back, it replaces the cached file, inflating the data when
 * zipped, and then stamps the file with the server's modification time. On the next request, that
 * stamp is the time sent to the server. CurrentFilename is cleared on entry and set to the target
 * path at the end.
 */
using System;
using System.IO;
using System.IO.Compression;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.API.ModelVisualization
{
    public class ModelStore : IModelStore
    {
        /// <summary>
        /// The constructor creates this itself rather than taking it as a parameter. Every
        /// ModelFileCache resolves to the same cache directory.
        /// </summary>
        private readonly ModelFileCache _cache;
        private readonly IToolAssemblyClientWrapper _toolAssemblyClient;
        /// <summary>
        /// Abstract variable for IApplicationSettings 
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;

        #region Properties
        public string CurrentFilename { get; private set; }
        #endregion

        #region Constructors

        public ModelStore(IToolAssemblyClientWrapper client, IApplicationSettings applicationSettings)
        {
            _cache = new ModelFileCache();
           _applicationSettings = applicationSettings;
            _toolAssemblyClient = client;
        }
        #endregion

        public string GetAssemblyFilePath(string filename)
        {
            return _cache.PathToModelFile(filename);
        }

        public void GetModel(IToolAssembly assembly, string filename, ModelComplexity? complexity, bool supportsSelectedItemsView, bool zipped = true)
        {
            // Cleared first so that a failed call, which rethrows before the final assignment,
            // leaves it empty rather than pointing at an earlier file.
            CurrentFilename = "";
            var targetFile = _cache.PathToModelFile(filename);
            // A null or empty name skips the download entirely, and only the assembly flag and
            // CurrentFilename are updated.
            if (String.IsNullOrEmpty(filename)) targetFile = String.Empty;
            if (!String.IsNullOrEmpty(targetFile))
            {
                try
                {
                    DateTime? serverModifiedDate = null;

                    DateTime? cachedFileLastModifiedUtc = null;
                    // Only a usable cached copy contributes a timestamp. A missing or zero-length
                    // file leaves this null.
                    if (_cache.IsAssemblyInCache(filename))
                    {
                        cachedFileLastModifiedUtc = _cache.GetCachedFileLastModifiedUtc(filename);
                    }

                    // serverModifiedDate is filled with the server's modification time when it
                    // provides one.
                    var modelStream = _toolAssemblyClient.DownloadAssemblyAsMesh(assembly, zipped, assembly.ToolAssemblyVisualization.TriangulationCoefficient,
                        false, out serverModifiedDate, complexity, supportsSelectedItemsView, cachedFileLastModifiedUtc, _applicationSettings);
                    // A null or empty stream leaves any existing cached file untouched, and the
                    // target path is still reported afterwards.
                    if (modelStream != null && modelStream.Length > 0)
                    {
                        if (File.Exists(targetFile))  //we always will create a new file for different complexity levels
                            File.Delete(targetFile);

                        // Any cached copy is removed above, so CreateNew starts from a fresh file.
                        using (FileStream str = new FileStream(targetFile, FileMode.CreateNew))
                        {
                            if (modelStream.Length == 0)
                            {
                                targetFile = String.Empty;
                            }
                            else if (zipped)
                            {
                                using (DeflateStream reader = new DeflateStream(modelStream, CompressionMode.Decompress))
                                {
                                    reader.CopyTo(str);
                                }
                            }
                            else
                            {
                                modelStream.CopyTo(str);
                            }
                        }
                        //set date of file to server date
                        if (serverModifiedDate != null)
                            File.SetLastWriteTimeUtc(targetFile, serverModifiedDate.Value);
                    }
                }
                catch
                {
                    // Removes a partially written file so that a later IsAssemblyInCache call does
                    // not report it, then rethrows the original exception.
                    if (File.Exists(targetFile))
                        File.Delete(targetFile);

                    throw;
                }
            }
            assembly.IsModelAvailable = String.IsNullOrEmpty(targetFile);
            CurrentFilename = targetFile;
        }
    }
}
