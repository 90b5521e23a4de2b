/*
 * Declares document download, install download, file URI building and document upload calls.
 * DownloadData is a conditional fetch, pairing ifModifiedSinceUtc with an out lastModifiedUtc. The
 * requester parameter defaults to DocumentRequester.MiviNorClient wherever it appears. The aliases
 * below shorten the enumeration namespaces used in the signatures.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using Doc = MiviNor.Enumerations.Doc;
using Enum = MiviNor.Enumerations.Enum;
using ReportMcud = MiviNor.Enumerations.ReportMcud;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IFileServiceClient : IServiceClient
    {
        MemoryStream DownloadData(IApplicationSettings applicationSettings, Enum.Brand brand, string virtualPathName, out DateTime? lastModifiedUtc, DateTime? ifModifiedSinceUtc = null, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient);
        /// <summary>
        /// DownloadInstall is void, takes no settings and writes to the destinationFileName it is
        /// given.
        /// </summary>
        void DownloadInstall(ServerType serverType, string brandPrefix, string destinationFileName);
        /// <summary>
        /// Documents are requested per brand as a dictionary of path names or ids; useStagingArea
        /// is required.
        /// </summary>
        MemoryStream GetDocuments(bool useStagingArea, Dictionary<Enum.Brand, IEnumerable<string>> brandVirtualPathNameOrIds, ReportMcud.DocumentRequester documentRequester = ReportMcud.DocumentRequester.MiviNorClient, OnResult<MemoryStream> cb = null);
        /// <summary>
        /// Two FileUri overloads exist, one taking a doc id and one taking a virtual path. They
        /// order brand and useRuleArea differently, so positional arguments must match the chosen
        /// overload.
        /// </summary>
        string FileUri(IApplicationSettings applicationSettings, int docId, bool useRuleArea = false, Enum.Brand brand = Enum.Brand.NoBrand, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient);
        string FileUri(IApplicationSettings applicationSettings, string virtualPath, Enum.Brand brand = Enum.Brand.NoBrand, bool useRuleArea = false, ReportMcud.DocumentRequester requester = ReportMcud.DocumentRequester.MiviNorClient);
        /// <summary>
        /// UploadDoc defaults to CheckInByNameAndHash, Database storage, ReadOnlyToOtherUsers
        /// access and toStagingArea true, with sleepSeconds 0.
        /// </summary>
        IDocumentInformation UploadDoc(string localAbsolutePathName, PublisherId publisher, string virtualPathName, UploadMode uploadMode = UploadMode.CheckInByNameAndHash, StorageMode storageMode = StorageMode.Database, Doc.Access access = Doc.Access.ReadOnlyToOtherUsers, bool toStagingArea = true, bool toRuleArea = false, bool upsertMode = false, int sleepSeconds = 0, bool allowOpenedForWriteInAnotherApp = false, bool fetchableByName = false);
        /// <summary>
        /// This UploadDoc overload adds a required FileDatabaseType and has no toRuleArea
        /// parameter.
        /// </summary>
        IDocumentInformation UploadDoc(string localAbsolutePathName, PublisherId publisher, string virtualPathName, FileDatabaseType fileDatabaseType, UploadMode uploadMode = UploadMode.CheckInByNameAndHash, StorageMode storageMode = StorageMode.Database, Doc.Access access = Doc.Access.ReadOnlyToOtherUsers, bool toStagingArea = true, bool upsertMode = false, int sleepSeconds = 0, bool allowOpenedForWriteInAnotherApp = false, bool fetchableByName = false);
    }
}
