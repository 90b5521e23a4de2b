using System;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Base for helpers whose data source object is an image file name. Deriving helpers choose
    /// the image type they look the name up with.
    /// </summary>
    public abstract class AsyncImageNameConverterHelper<TClassType> : AsyncConverterHelperBase<TClassType, string>
    {
        public static readonly DependencyProperty ImageNameProperty = CreateAttachedDependencyProperty("ImageName", Image.SourceProperty);

        /// <summary>
        /// Null when there is no image cache service.
        /// </summary>
        protected static Uri FindImageSynchronous(string imageName, ImageType imageType)
        {
            var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
            return imageCacheInstance?.FindSynchronous(imageName, imageType);
        }

        public override object Loading
        {
            get
            {
                var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                return imageCacheInstance.FindNonCachedLocal(DataSourceObject);
            }
        }
    }
}
