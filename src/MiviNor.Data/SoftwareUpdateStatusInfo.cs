/*
 * Wraps upgrade advice and derives its update status once, in the constructor, through
 * DataHelper.ToSoftwareUpdateStatus.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class SoftwareUpdateStatusInfo : ISoftwareUpdateStatusInfo
    {
        public IClientVersionUpgradeAdviceV1 VersionUpgradeAdvice { get; protected set; }

        public SoftwareUpdateStatus UpdateStatus { get; protected set; }

        public SoftwareUpdateStatusInfo(IClientVersionUpgradeAdviceV1 advice)
        {
            VersionUpgradeAdvice = advice;
            // Status is computed here only; afterwards only this class or subclasses can change
            // either value.
            UpdateStatus = DataHelper.ToSoftwareUpdateStatus(advice);
        }
    }
}
