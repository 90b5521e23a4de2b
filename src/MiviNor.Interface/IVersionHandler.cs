/*
 * Checks for client updates for a private label. It also downloads an installer for a server type
 * and brand prefix to a destination file name.
 */
namespace MiviNor.Interface
{
    using Enumerations.Constants;
    using Enumerations.User;
    using DataContractsInterface;

    public interface IVersionHandler
    {
        IClientVersionUpgradeAdviceV1 CheckForUpdates(ClientAppPrivateLabel clientAppPrivateLabel);
        void DownloadInstall(ServerType serverType, string brandPrefix, string destinationFileName);
    }
}
