using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    /// <summary>
    ///     Provides extra information for the methods that used for certain use case
    /// </summary>
    public interface IToolAssemblyInfoExtended : IToolAssemblyInfo, IActivityInfo, IStatusInfo, ICollaborationStatus
    {
        /// <summary>
        /// Owner of this assembly, either a tool package or a job.
        /// </summary>
        IToolPackage ToolPackageOwner { get; }
        /// <summary>
        /// The job that owns this assembly.
        /// </summary>
        IJob JobOwner { get; }

        /// <summary>
        ///     This method would update the tool assembly data with the one which has returned back from the cloud.
        /// </summary>
        /// <param name="updatedAssemblyInfo">
        ///     If the passed instance is null, it will be ignored.
        ///     Use this method when you want to add/remove/edit/delete a tool assembly
        /// </param>
        void UpdateAssemblyInfo(IToolAssemblyInfo updatedAssemblyInfo);
    }
}
