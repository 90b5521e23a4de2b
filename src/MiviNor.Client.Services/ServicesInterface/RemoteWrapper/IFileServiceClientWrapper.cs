/*
 * Extends the file service client with two lookups, a file by int id and an image by name. Each
 * returns a stream and reports the last modified time through an out parameter.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;
using System;
using System.IO;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IFileServiceClientWrapper : IFileServiceClient
    {
        /// <summary>
        /// ifModifiedSinceUtc is nullable and defaults to null, brand defaults to Brand.NotSet, and
        /// the requester defaults to DocumentRequester.Image.
        /// </summary>
        Stream FindFile(int fileId, IApplicationSettings applicationSettings, out DateTime? lastModifiedUtc, Brand brand = Brand.NotSet, bool useRuleArea = false, DateTime? ifModifiedSinceUtc = null, DocumentRequester requester = DocumentRequester.Image);
        MemoryStream FindImage(string imageName, out DateTime? lastModifiedUtc, IApplicationSettings applicationSettings = null, Brand brand = Brand.NotSet, DateTime? ifModifiedSinceUtc = null);
    }
}
