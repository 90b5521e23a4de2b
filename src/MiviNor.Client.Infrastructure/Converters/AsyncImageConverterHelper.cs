/*
 * Resolves an image id to a Uri through the image cache service fetched from
 * ApplicationObjectsProvider. Source asks the cache synchronously. When the service is not
 * registered or the lookup throws, it falls back to Loading, which asks the same service for a
 * local, non-cached image with the same id. Exceptions are recorded in ExceptionsCollector and not
 * rethrown.
 */
using System;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Looks up default-group images by id under the selected brand.
    /// </summary>
    public class AsyncImageConverterHelper : AsyncConverterHelperBase<AsyncImageConverterHelper, int>
    {
        public Uri Source
        {
            get
            {
                try
                {
                    var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                    // Image id 0 means no image and gives null.
                    if (DataSourceObject == 0)
                    {
                        return null;
                    }

                    // Without a service, Loading also finds none and its ?. gives null, so Source
                    // returns null.
                    return imageCacheInstance != null ? imageCacheInstance.FindSynchronous(DataSourceObject, ImageGroup.DefaultGroup, ClientBranding.Instance.SelectedBrand.Brand) : (Uri)Loading;
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    // Loading runs inside the catch, so anything it throws is not caught here.
                    return (Uri)Loading;
                }
            }
        }

        public override object Loading
        {
            get
            {
                var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                return imageCacheInstance?.FindNonCachedLocalById(DataSourceObject, ImageGroup.DefaultGroup);
            }
        }
    }
}
