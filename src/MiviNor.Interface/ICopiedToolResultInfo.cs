using MiviNor.Enumerations;

namespace MiviNor.Interface
{
    /// <summary>
    /// DTO that focuses on the result of the Copy To... operation.  Rather than using the
    /// somewhat redundant DTOs that ultimately derive from ToolCopyTargetResultBase,
    /// this interface provides all of the stuff a client would need to know in a common
    /// package.
    /// </summary>
    public interface ICopiedToolResultInfo
    {
        /// <summary>
        /// The target runtime object in ToolBoss that the tool was copied to, whether
        /// that be a job or an empty spot in the crib or a pocket position. This may
        /// not be the same pointer as was used to identify the copy target when it
        /// was requested.  This is easier to get than the actual object if this
        /// object id is what you need.
        /// </summary>
        Enumerations.Constants.SelectedTarget SelectedTarget { get; }

        /// <summary>
        /// The job the tool was copied into if the selected target was interpreted
        /// as a job, usually because that was the target. Will be null if the target
        /// was a pocket or empty crib slot.
        /// </summary>
        IJob Job { get; }

        /// <summary>
        /// True if the operation encountered an error.
        /// </summary>
        bool IsErrorOccurredDuringCopy { get; }
    

        /// <summary>
        /// The ID of the tool that was inserted into the target.  This may or may not be
        /// the same ID of a clone of it if the target was a job.
        /// </summary>
        long ToolAssemblyId { get; }
    }
}
