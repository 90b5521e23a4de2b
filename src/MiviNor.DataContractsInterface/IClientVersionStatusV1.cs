/*
 * One client version: compatibility and build version strings, a download link, and nullable
 * release and expiry dates.
 */
using System;

namespace MiviNor.DataContractsInterface
{
    public interface IClientVersionStatusV1
    {
        string CompatibilityVersion { get; }
        string BuildVersion { get; }
        Uri DownloadLink { get; }
        DateTime? ReleaseDate { get; }
        DateTime? ExpiresDate { get; }
    }
}
