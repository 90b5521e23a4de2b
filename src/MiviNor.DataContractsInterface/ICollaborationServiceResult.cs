/*
 * Outcome of a collaboration operation on one job and tool assembly, with the lock info that
 * applies.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface ICollaborationServiceResult
    {
        CollaborationOperationResult CollaborationOperationResult { get; }
        ILockInfo LockInfo { get; }
        long JobId { get; }
        long ToolAssemblyId { get; }
    }

}
