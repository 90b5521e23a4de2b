/*
 * Adapts the inherited file service client to IFileServiceClientWrapper. It turns image and file
 * lookups into download calls and hands back the last-modified time through an out parameter.
 */
using System;
using System.IO;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class FileServiceClientWrapper : Remote.FileServiceClient, IFileServiceClientWrapper
    {
        public FileServiceClientWrapper(IMiviNorClient miviNorClient) : base(miviNorClient) { }

        public MemoryStream FindImage(string imageName, out DateTime? lastModifiedUtc, IApplicationSettings applicationSettings = null,
            Brand brand = Brand.NotSet, DateTime? ifModifiedSinceUtc = null)
        {
            // The out parameter must be assigned on every path, so both values start as null. Null
            // for both is what a caller gets when no image name is given.
            MemoryStream image = null; lastModifiedUtc = null;

            // A null or empty name skips DownloadData entirely, and no download is attempted.
            if (!string.IsNullOrEmpty(imageName))
                image = DownloadData(applicationSettings, brand, imageName, out lastModifiedUtc, ifModifiedSinceUtc,
                    DocumentRequester.Image);

            return image;
        }

        /// <summary>
        /// Unless the caller overrides them, the requester is DocumentRequester.Image and
        /// useRuleArea is false. The arguments are reordered to fit DownloadDocAsStream's parameter
        /// order.
        /// </summary>
        public Stream FindFile(int fileId, IApplicationSettings applicationSettings, out DateTime? lastModifiedUtc,
            Brand brand = Brand.NotSet, bool useRuleArea = false, DateTime? ifModifiedSinceUtc = null,
            DocumentRequester requester = DocumentRequester.Image) =>
            DownloadDocAsStream(applicationSettings, brand, fileId, out lastModifiedUtc, useRuleArea, ifModifiedSinceUtc,
                requester);
    }
}
