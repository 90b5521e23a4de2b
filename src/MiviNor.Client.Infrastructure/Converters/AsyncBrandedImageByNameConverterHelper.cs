using System;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Looks up an image by file name (an icon unless the BrandedImageName names another type)
    /// under the brand it carries, not under the selected brand.
    /// </summary>
    public class AsyncBrandedImageByNameConverterHelper : AsyncConverterHelperBase<AsyncBrandedImageByNameConverterHelper, BrandedImageName>
    {
        public object Source
        {
            get
            {
                try
                {
                    var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                    return imageCacheInstance != null ? imageCacheInstance.FindSynchronous(DataSourceObject.ImageName, DataSourceObject.ImageType ?? ImageType.Icon, DataSourceObject.Brand) : Loading;
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    return Loading;
                }
            }
        }

        public override object Loading
        {
            get
            {
                var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                return imageCacheInstance?.FindNonCachedLocal(DataSourceObject.ImageName);
            }
        }
    }
}
