/*
 * Software update contract. It installs an update asynchronously, starts a download of the latest
 * version, or runs an installer and quits. The download call and the install-and-quit call also
 * take the client's private label.
 */
using System.Threading.Tasks;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface ISoftwareUpdateService
    {
        Task InstallSoftwareUpdate(IVersionHandler versionHandler);
        /// <summary>
        /// The return type is void, so callers cannot await this download through the call itself.
        /// </summary>
        void DownloadLatestSoftwareAsync(IVersionHandler versionHandler, ClientAppPrivateLabel privateLabel);
        bool InstallApplicationAndQuit(string installerPath, ClientAppPrivateLabel privateLabel);
    }
}
