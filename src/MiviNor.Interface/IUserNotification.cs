/*
 * A data-change notification that also reports a change of current job, with the old and new job,
 * and a change of user pointer.
 */
namespace MiviNor.Interface
{
    public interface IUserNotification : IDataChangeNotification
    {
        void CurrentJobChangedNotification(IJob previousJob, IJob currentJob);
        void UserPointerChangedNotification(IUser user);
    }
}
