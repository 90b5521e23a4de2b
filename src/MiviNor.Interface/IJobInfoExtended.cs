using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality to access the job's information.
    /// </summary>
    public interface IJobInfoExtended : IJobInfo, IActivityInfo, IStatusInfo, ICollaborationStatus
    {
        /// <summary>
        /// Each extended job record exposes its owner, machine and material as full objects rather
        /// than bare identifiers.
        /// </summary>
        IUser Owner { get; }
        IMachine Machine { get; }
        IMaterial Material { get; }
    }
}
