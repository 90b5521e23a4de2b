using System;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    public static class JobHelper
    {
        /// <summary>
        /// A current job with Id 0 is a temporary job that was never saved.
        /// </summary>
        public static bool IsCurrentJobSaved(ISession session)
        {
            var currentJob = session?.Info.User.CurrentJob;
            return currentJob != null && currentJob.Info.Id != 0;
        }

        public static Uri GetJobImageUriByImageId(int imageId, IImageCacheService imageCacheService)
        {
            return ImageHelper.GetJobImageUriByImageId(imageId, imageCacheService);
        }
    }
}
