/*
 * Result of copying a tool to a job: the operation outcome, lock info and the resulting tool
 * assembly info.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface ICollaborationCopyToolToJobResult
    {
        CollaborationOperationResult CollaborationOperationResult { get; }
        ILockInfo LockInfo { get; }
        IToolAssemblyInfo ToolAssemblyInfo { get; }
    }
}
