/*
 * Picks a job's image path: a user image keyed by ImageId, or a fixed icon path when ImageId is
 * zero.
 */
using MiviNor.Interface;

namespace MiviNor.CommonMobile.DalExtensions
{
    public static class JobsExtensions
    {
        public static string ImagePath(this IJobInfoExtended job)
        {
            return job.ImageId != 0 ? $"User/{job.ImageId}" : "/Icons/FromDesktop/engineeringdrawinggraphics.png";
        }
    }
}
