/*
 * Who holds a lock and whether it's the current session.
 */
namespace MiviNor.DataContractsInterface
{
    public interface ILockInfo
    {
        IWorkgroupMemberInfo LockedBy { get; }
        bool? IsLockedByCurrentSession { get; }
    }
}
