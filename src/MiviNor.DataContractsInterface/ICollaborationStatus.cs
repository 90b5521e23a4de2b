/*
 * Sharing, ownership and lock state; both flags are nullable bools.
 */
namespace MiviNor.DataContractsInterface
{
    public interface ICollaborationStatus
    {
        bool? IsShared { get; }
        ILockInfo LockInfo { get; }
        bool? IsOwnedByCurrentUser { get; }
    }
}
