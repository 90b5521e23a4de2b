/*
 * Pairs the server's version-upgrade advice with the resulting update status for the client.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface ISoftwareUpdateStatusInfo
    {
        IClientVersionUpgradeAdviceV1 VersionUpgradeAdvice { get; }
        SoftwareUpdateStatus UpdateStatus { get; }
    }
}
