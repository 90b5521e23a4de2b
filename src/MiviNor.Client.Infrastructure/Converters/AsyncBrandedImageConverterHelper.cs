/*
 * Supplies the image for an Image control from a BrandedImageId attached to it. The attached
 * SourceId property is made by the base class factory with Image.SourceProperty, and its value
 * reaches Source and Loading as DataSourceObject. Source asks the image cache for the final image
 * synchronously, while Loading reads a non-cached local copy under the same id as the placeholder.
 * Both look up the cache service again on every read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Looks up default-group images under the brand carried by the BrandedImageId, not under the
    /// selected brand.
    /// </summary>
    public class AsyncBrandedImageConverterHelper : AsyncConverterHelperBase<AsyncBrandedImageConverterHelper, BrandedImageId>
    {
        public static readonly DependencyProperty SourceIdProperty = CreateAttachedDependencyProperty("SourceId", Image.SourceProperty);

        public static BrandedImageId GetSourceId(DependencyObject dependencyObject)
        {
            // The stored value is cast directly, so a value of any other type throws here.
            return (BrandedImageId)dependencyObject.GetValue(SourceIdProperty);
        }

        public static void SetSourceId(DependencyObject dependencyObject, BrandedImageId value)
        {
            dependencyObject.SetValue(SourceIdProperty, value);
        }



        public object Source
        {
            get
            {
                try
                {
                    var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                    // Image id 0 means no image and gives null.
                    if (DataSourceObject.ImageId == 0)
                    {
                        return null;
                    }

                    // With no cache service, the fallback to Loading also yields null, because
                    // Loading looks up the same service and finds none.
                    return imageCacheInstance != null ? imageCacheInstance.FindSynchronous(DataSourceObject.ImageId, ImageGroup.DefaultGroup, DataSourceObject.Brand, false) : Loading;
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    // Errors are recorded and the placeholder returned, so the binding keeps a
                    // value.
                    return Loading;
                }
            }
        }

        public override object Loading
        {
            get
            {
                var imageCacheInstance = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                // Unlike Source, there is no zero check here, so id 0 is still passed to the
                // cache.
                return imageCacheInstance != null ? imageCacheInstance.FindNonCachedLocalById(DataSourceObject.ImageId, ImageGroup.DefaultGroup) : null;
            }
        }

    }
}
