#region using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Services.Utility;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using Doc = MiviNor.Enumerations.Doc;
using Enum = MiviNor.Enumerations.Enum ;
using ReportMcud = MiviNor.Enumerations.ReportMcud ;

#endregion

// ReSharper disable once CheckNamespace
namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Client for the "/File.svc" endpoint. Every public call except the URI builders and the slow
    /// upload test catches all exceptions and rethrows them through MiviNorClient.WrapException,
    /// so callers see the wrapped form.
    /// </summary>
    public class FileServiceClient : ServiceClient, IFileServiceClient
    {
        #region Constructors/Destructors

        public FileServiceClient (IMiviNorClient miviNorClient) : base (miviNorClient, "/File.svc")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add a document to the database.  The virtualPathName can have several forms:
        /// 1. Just a file name, e.g. "photo.jpg"
        /// 2. A partial virtual path name, e.g. "data\oav\images\contact\org\photo.jpg"
        /// 3. A full virtual path name, e.g. "files/data\oav\images\contact\org\photo.jpg"
        ///
        /// These all result in the document being stored with virtual path name
        /// "files/data\oav\images\contact\org\photo.jpg".
        ///
        /// If an absolute virtual path name is provided AND "upsertMode" is enabled, the file will replace the existing file if 
        /// one exists.
        /// </summary>
        public IDocumentInformation UploadDoc(string localAbsolutePathName, PublisherId publisher, string virtualPathName, UploadMode uploadMode = UploadMode.CheckInByNameAndHash, StorageMode storageMode = StorageMode.Database, Doc.Access  access = Doc.Access.ReadOnlyToOtherUsers, bool toStagingArea = true, bool toRuleArea = false, bool upsertMode = false, int sleepSeconds = 0, bool allowOpenedForWriteInAnotherApp = false, bool fetchableByName = false) 
        {
            // toRuleArea only selects the file database type, Rule or Main. Every other argument
            // is passed through unchanged.
            return UploadDoc(localAbsolutePathName  ,  publisher  ,  virtualPathName, toRuleArea ? FileDatabaseType.Rule : FileDatabaseType.Main, uploadMode, storageMode,  access  ,  toStagingArea  , upsertMode,  sleepSeconds,  allowOpenedForWriteInAnotherApp, fetchableByName);
        }

        public IDocumentInformation UploadDoc(string localAbsolutePathName, PublisherId publisher, string virtualPathName,FileDatabaseType fileDatabaseType, UploadMode uploadMode = UploadMode.CheckInByNameAndHash, StorageMode storageMode = StorageMode.Database, Doc.Access access = Doc.Access.ReadOnlyToOtherUsers, bool toStagingArea = true, bool upsertMode = false, int sleepSeconds = 0, bool allowOpenedForWriteInAnotherApp = false, bool fetchableByName = false)
        {
            try
            {
                // This check runs before the path is cleaned, so '?', '&' or ':' anywhere in the
                // given name throws a ClientException. That exception is then wrapped by the catch
                // below like any other error.
                ThrowIfNotLegalVirtualPathName(virtualPathName);

                string relativeVirtualPathName = MiviNorClient.CleanVirtualRelativePath(virtualPathName);

                // Uploads go under the publisher name, with "Staging" appended when staging is
                // requested. For example, publisher X becomes folder "XStaging".
                string publisherFolder =
                    publisher.ToString() + (toStagingArea ? "Staging" : ""); 

                IDocumentInformation fileRecord;

                // The query string is built with a null context, so only the listed upload options
                // are sent, with no settings from the current query context.
                string qs = new QueryStringBuilder(null)
                    .AddUploadMode(uploadMode)
                    .AddStorageMode(storageMode)
                    .AddAccess(access)
                    .AddFileDatabaseType(fileDatabaseType)
                    .AddFetchableByName(fetchableByName)
                    .AddSleepSeconds(sleepSeconds)
                    .ToString();

                // Upsert sends PUT and otherwise sends POST. Both use the same publisher-folder
                // path and the same query string.
                if (upsertMode)
                    fileRecord = WebAccessor.PutFile<IDocumentInformation>(localAbsolutePathName, ServiceName,
                        System.IO.Path.Combine(publisherFolder.ToString(), relativeVirtualPathName),
                        qs, allowOpenedForWriteInAnotherApp);
                else
                    fileRecord = WebAccessor.PostFile<IDocumentInformation>(localAbsolutePathName, ServiceName,
                        System.IO.Path.Combine(publisherFolder.ToString(), relativeVirtualPathName),
                        qs, allowOpenedForWriteInAnotherApp);

                return fileRecord;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Convenience method to write a named database blob to a local disk path.  This does not save anything to the 
        /// Blob or ClientBlob tables.
        /// </summary>
        public void DownloadDoc (IApplicationSettings applicationSettings, int docId, string saveAsLocalPathName, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            try
            {
                // A download by id always uses the Main area and no brand filter, so the current
                // context's brands apply.
                string fileUri = FileUri(applicationSettings, docId, false, Enum.Brand.NoBrand, requester);

                WebAccessor.DownloadFile(
                    fileUri,
                    saveAsLocalPathName );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException( ex);
            }
        }

        /// <summary>
        /// Convenience method to write a named database blob to a local disk path.  This does not save anything to the 
        /// Blob or ClientBlob tables.
        /// </summary>
        public void DownloadDoc (IApplicationSettings applicationSettings, string virtualPathName, string saveAsLocalPathName, ReportMcud.DocumentRequester  requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            try
            {
                // A download by path always uses the Main area and the current context's brands.
                string fileUri = FileUri(applicationSettings, virtualPathName,  Enum.Brand.NoBrand,
                    useRuleArea: false, requester: requester);

                WebAccessor.DownloadFile(
                    fileUri,
                    saveAsLocalPathName );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        public bool DeleteDocument(IApplicationSettings applicationSettings, string virtualPathName)
        {
            try
            {
                // Deletion uses the path URI with the current brand context and the Main area. The
                // result is the accessor's boolean, returned unchanged.
                string fileUri = FileUri(applicationSettings, virtualPathName, Enum.Brand.NoBrand);
                return WebAccessor.DeleteFile(
                    fileUri
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Convenience method to get document information from vPathName or from Id.  This does not save anything to the 
        /// Blob or ClientBlob tables.
        /// </summary>
        public IDocumentInformation GetDocumentInformation(IApplicationSettings applicationSettings, int docId, bool useRuleArea = false, OnResult<IDocumentInformation> cb = null)
        {
            try
            {
                // The current query context is the base, and the database type plus the id or path
                // are added on top of it.
                QueryStringBuilder sb = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddFileDatabaseType(useRuleArea ? FileDatabaseType.Rule : FileDatabaseType.Main)
                    .AddVirtualPathNameOrId(docId);

                return WebAccessor.Get<IDocumentInformation>(
                    ServiceName, "GetDocumentInformation",
                    sb.ToString(), cb);
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Convenience method to get document information from vPathName or from Id.  This does not save anything to the 
        /// Blob or ClientBlob tables.
        /// </summary>
        public IDocumentInformation GetDocumentInformation(IApplicationSettings applicationSettings, string virtualPathName, bool useRuleArea = false, OnResult<IDocumentInformation> cb = null)
        {
            try
            {
                QueryStringBuilder sb = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddFileDatabaseType(useRuleArea ? FileDatabaseType.Rule : FileDatabaseType.Main)
                    .AddVirtualPathNameOrId(virtualPathName);

                return WebAccessor.Get<IDocumentInformation>(
                    ServiceName, "GetDocumentInformation",
                    sb.ToString(), cb);
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Download the blob only (NOT the file information)
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="brand"></param>
        /// <param name="virtualPathName"></param>
        /// <param name="lastModifiedUtc">actual last modified date for Content.  We do return this in downloadData though.</param>
        /// <param name="ifModifiedSinceUtc"></param>
        /// <returns></returns>
        public MemoryStream DownloadData(IApplicationSettings applicationSettings, Enum.Brand brand, string virtualPathName,
            out DateTime? lastModifiedUtc, DateTime? ifModifiedSinceUtc = null, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            try
            {
                // The out value has to be assigned before any return, including the early null
                // return below.
                lastModifiedUtc = null;

                // Null settings give a null stream and a null last-modified time instead of an
                // exception. The other download overloads have no such check.
                if (applicationSettings == null)
                    return null;

                string fileUri = FileUri(applicationSettings, virtualPathName, brand,
                    false, requester);

                CachedHttpGetContext cachedHttpGetContext = new CachedHttpGetContext(ifModifiedSinceUtc);

                var ms = WebAccessor.DownloadData(fileUri, cachedHttpGetContext);

                // The context is read only after the download, because the download is what fills
                // in LastModifiedUtc.
                lastModifiedUtc = cachedHttpGetContext.LastModifiedUtc;

                return ms;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Download a memory stream suitable for use in translation, for example.  This does not save anything to the 
        /// Blob or ClientBlob tables.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="brand"></param>
        /// <param name="docId"></param>
        /// <param name="lastModifiedUtc">actual last modified date for Content.  We do return this in downloadData though.</param>
        /// <param name="ifModifiedSinceUtc"></param>
        /// <returns></returns>
        public MemoryStream DownloadDocAsStream(IApplicationSettings applicationSettings, Enum.Brand brand, int docId, out DateTime? lastModifiedUtc, bool useRuleArea = false, DateTime? ifModifiedSinceUtc = null,  ReportMcud.DocumentRequester  requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            try
            {
                string fileUri = FileUri(applicationSettings, docId, useRuleArea, brand, requester);

                CachedHttpGetContext cachedHttpGetContext = new CachedHttpGetContext(ifModifiedSinceUtc);

                // The stream returned here is whatever the accessor returns for this cache
                // context. The last-modified time is copied out afterwards.
                var ms = WebAccessor.DownloadData(fileUri, cachedHttpGetContext);

                lastModifiedUtc = cachedHttpGetContext.LastModifiedUtc;

                return ms;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException( ex);
            }
        }

        /// <summary>
        /// Download vPathName in as a memory stream 
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="brand"></param>
        /// <param name="virtualPathName"></param>
        /// <param name="useRuleArea"></param>
        /// <param name="lastModifiedUtc">data of last modified date for Content.  We do return this in downloadData though.</param>
        /// <returns></returns>
        public MemoryStream DownloadDocAsStream(IApplicationSettings applicationSettings, Enum.Brand brand, string virtualPathName, bool useRuleArea = false, DateTime? lastModifiedUtc = null,
                                            ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            try
            {
                var fileUri = FileUri(applicationSettings, virtualPathName, brand, useRuleArea, requester);
                // The value named lastModifiedUtc is passed as the if-modified-since value of the
                // cache context. Nothing is returned through it.
                return WebAccessor.DownloadData(fileUri, new CachedHttpGetContext(lastModifiedUtc));
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException( ex);
            }
        }

        /// <summary>
        /// This allows us to get a package of documents all at once, e.g. for a data pull.  The dictionary contains
        /// one brand ( from which the brand is obtained) and then a list of vPathNames or Id strings ( e.g. the
        /// dictionary values).
        /// </summary>
        public MemoryStream GetDocuments(bool useStagingArea, Dictionary<Enum.Brand, IEnumerable<string>> brandVirtualPathNameOrIds, ReportMcud.DocumentRequester documentRequester = ReportMcud.DocumentRequester.MiviNorClient,
            OnResult<MemoryStream> cb = null)
        {
            try
            {
                var gdc = new GetDocumentsContext
                {
                    UseStagingArea = useStagingArea,
                    DocumentRequester = documentRequester,
                    BrandVirtualPathNameOrIds = brandVirtualPathNameOrIds,
                };

                // No query string is sent. All selection data travels in the posted context body,
                // one list of paths or id strings per brand.
                return WebAccessor.Post<GetDocumentsContext, MemoryStream>(
                    ServiceName, "GetDocuments",
                    null, gdc, cb);
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException( ex);
            }
        }

        /// <summary>
        /// This puts together the fileUri, which is the main file interface.
        /// </summary>
        public string FileUri(IApplicationSettings applicationSettings, int docId, bool useRuleArea = false, Enum.Brand brand = Enum.Brand.NoBrand, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            // NoBrand keeps the current query context, brand list included. Any other brand builds
            // a context limited to that single brand, which then fills the brand list in the query
            // string.
            QueryContext qc = brand == Enum.Brand.NoBrand
                ? applicationSettings.CurrentQueryContext
                : new QueryContext(applicationSettings.CurrentQueryContext, new List<Enum.Brand> {brand});

            // The "Staging" suffix is added only when the context uses the staging database and
            // the publisher is not Rule. For example, a Rule publisher on staging still gives
            // "Rule". The string overload below adds the suffix without this Rule check.
            string publisher = qc.PublisherId.ToString() + (qc.UseStagingDatabase && qc.PublisherId != PublisherId.Rule ? "Staging" : "");

            QueryStringBuilder sb = new QueryStringBuilder(null)
                .AddBrandList(qc.GetBrandsCsv())
                .AddFileDatabaseType(useRuleArea ? FileDatabaseType.Rule : FileDatabaseType.Main)
                .AddDocumentRequester(requester);

            // The id is formatted with the invariant culture, so the path segment is plain digits
            // whatever the thread culture is. The shape is "{service}/{publisher}/{id}?{query}".
            return
                $"{ServiceName}/{publisher}/{docId.ToString(CultureInfo.InvariantCulture)}?{sb}";
        }

        /// <summary>
        /// This puts together the fileUri, which is the main file interface.
        /// </summary>
        public string FileUri(IApplicationSettings applicationSettings, string virtualPath, Enum.Brand brand = Enum.Brand.NoBrand, bool useRuleArea = false, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient)
        {
            QueryContext qc = brand == Enum.Brand.NoBrand
                ? applicationSettings.CurrentQueryContext
                : new QueryContext(applicationSettings.CurrentQueryContext, new List<Enum.Brand> { brand });

            string t0;
            string t1;
            // When the feature brand is Dalsavia, both the publisher segment and the brand list
            // are fixed to Dalsavia. This ignores the brand argument, the context publisher and
            // the staging flag.
            if (applicationSettings.FeatureBrand == Enum.Brand.Dalsavia)
            {
                t0 = PublisherId.Dalsavia.ToString();
                t1 = Enum.Brand.Dalsavia.ToString();
            }
            else
            {
                // Here "Staging" is added whenever the context uses the staging database, with no
                // exception for the Rule publisher.
                t0 = qc.PublisherId + (qc.UseStagingDatabase ? "Staging" : "");
                t1 = qc.GetBrandsCsv();
            }

            // Only the virtual path is cleaned. The publisher and brand segments are inserted as
            // built.
            string relativeVirtualPathName = MiviNorClient.CleanVirtualRelativePath(virtualPath);

            QueryStringBuilder sb = new QueryStringBuilder(null)
                .AddBrandList(t1)
                .AddFileDatabaseType(useRuleArea ? FileDatabaseType.Rule : FileDatabaseType.Main)
                .AddDocumentRequester(requester);

            return
                $"{ServiceName}/{t0}/{relativeVirtualPathName}?{sb}";
        }

        /// <summary>
        /// Increasing the time out is not helping.  Maybe we should reduce the time out.
        /// </summary>
        public void UploadFileSlowTest(string fileName, Stream reqStream, int chunks, int secsBetweenChunks)
        {
            int secondsElapsed = 0;
            try
            {
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
                {
                    // Integer division spreads the bytes over the chunks, and the last chunk takes
                    // the remainder. For example, 10 bytes in 3 chunks gives chunks of 3, 3 and 4
                    // bytes.
                    long bytesPerChunk = fileStream.Length / chunks;
                    long bytesTotal = 0;
                    // The division is done in integers before scaling to megabytes. For example,
                    // 10,000,000 bytes, 4 chunks and 5 s gives 500,000 bytes per second, logged as
                    // 0.500 MB/s.
                    double mbPerSec = ((fileStream.Length / (chunks * secsBetweenChunks)) * 1e-6);
                    Logger.Current.Log("StartUpload at: "+DateTime.Now.ToLongTimeString() +", "+chunks.ToString()+" chunks with + " +secsBetweenChunks+ "s pauses + " + mbPerSec.ToString("0.000") + " MB/s (" + (1/mbPerSec).ToString("0.000") + " s/MB).  Expected Total time ~" + (((double)fileStream.Length) / (mbPerSec*1e+6)).ToString() +"s.");
                    for (int ichunk = 0; ichunk < chunks; ichunk++)
                    {
                        if (ichunk == (chunks - 1))
                        {
                            // The earlier chunks are all the same size, so the last one takes
                            // whatever is left to reach the file length.
                            bytesPerChunk = fileStream.Length -  (chunks-1)*bytesPerChunk;
                        }

                        int bytesRead;
                        long bytesThisChunk = 0;

                        byte[] buffer = new byte[4000];

                        do
                        {
                            // Each read is capped at the bytes still owed to this chunk, so chunk
                            // boundaries land exactly on the computed sizes.
                            int maxlength = Math.Min(buffer.Length, (int)(bytesPerChunk - bytesThisChunk));

                            bytesRead = fileStream.Read(buffer, 0, maxlength);

                            if (bytesRead != -1)
                            {
                                bytesThisChunk += bytesRead;
                                reqStream.Write(buffer, 0, bytesRead);
                            }
                        }
                        while (bytesRead != -1 && bytesThisChunk < bytesPerChunk);

                        // Flushing after each chunk pushes the data out before the pause, so the
                        // server sees the gap between chunks.
                        reqStream.Flush();

                        bytesTotal += bytesThisChunk;

                        Logger.Current.Log("Wrote " + (ichunk+1).ToString() + " / "+chunks.ToString()  + " ( " + bytesTotal.ToString() + " / " + fileStream.Length.ToString() + " bytes).");

                        StringBuilder sb = new StringBuilder();
                        try
                        {
                            for (int isec = 0; isec < secsBetweenChunks; isec++) 
                            {
                                // Every tenth second, including second 0, writes a progress line
                                // with the per-chunk and total seconds. The other seconds only add
                                // a dot to the buffer.
                                if (isec % 10 == 0)
                                {
                                    sb.AppendLine(isec.ToString()+"s ( "+secondsElapsed.ToString()+"s total )");
                                    Logger.Current.Log( sb.ToString());
                                    sb.Clear();
                                }
                                else
                                {
                                    sb.Append(".");
                                }
                                Thread.Sleep(1000);
                                secondsElapsed++;
                            }
                            Logger.Current.Log ("");
                        }
                        catch (Exception ex)
                        {
                            // Any dots still in the buffer are logged together with the error, and
                            // then the exception is rethrown.
                            Logger.Current.Log(sb?.ToString() + "\n" + ex.Message);
                            throw;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Current.Log(exception, true);
                throw;
            }
            // The request stream is closed only after every chunk has been written. When an
            // exception is thrown it is logged and rethrown, and the stream is left open here.
            Logger.Current.Log("Upload completed at: " + DateTime.Now.ToLongTimeString()+ ", total time " + secondsElapsed.ToString() + "s.  Waiting for response...");
            reqStream.Close();
        }

        /// <summary>
        /// If brandPrefix == "", download any install.  Otherwise, download with that brand prefix
        /// Note, we don't really need brand prefix any more because it can conflict with block prefix, but
        /// we may be able to do something so that the user can choose, so it is there for future.
        /// </summary>
        /// <param name="serverType"></param>
        /// <param name="brandPrefix"></param>
        /// <param name="destinationFileName"></param>
        /// <returns></returns>
        public void DownloadInstall(ServerType serverType, string brandPrefix, string destinationFileName)
        {
        }

        static public void ThrowIfNotLegalVirtualPathName(string virtualPathName)
        {
            // Checking these characters ('?', '&', ':') keeps the path from adding its own query
            // or separator parts to the URI it is placed in.
            var illegalCharacter = "?&:".ToArray();
            if (virtualPathName.IndexOfAny(illegalCharacter) >= 0)
                throw new ClientException("Invalid virtual path name, the characters '" + String.Join("', '", illegalCharacter.ToArray()) + "' are not allowed.");
        }

        #endregion
    }
}
