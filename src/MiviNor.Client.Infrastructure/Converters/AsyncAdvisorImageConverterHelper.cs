/*
 * Turns an advisor image id into an image from the image cache service, using the Ixrivik brand
 * whenever the selected brand is not an Ixrivik kind. Source does the cached lookup in the
 * advisor-file group, and Loading gives a non-cached local image from the default group.
 * GetImagePath lets code outside bindings reuse the same lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncAdvisorImageConverterHelper : AsyncConverterHelperBase<AsyncAdvisorImageConverterHelper, int?>
    {
        /// <summary>
        /// Shared by every GetImagePath call, so each call overwrites the id left by the one
        /// before.
        /// </summary>
        private static AsyncAdvisorImageConverterHelper _instance = new AsyncAdvisorImageConverterHelper();

        public static readonly DependencyProperty SourceIdProperty = CreateAttachedDependencyProperty("SourceId", Image.SourceProperty);

        public static Uri GetImagePath(int imageId)
        {
            // The id must be stored before Source is read, because Source looks up whatever
            // DataSourceObject holds at that moment.
            _instance.DataSourceObject = imageId;
            return (Uri)_instance.Source;
        }

        public static int GetSourceId(DependencyObject dependencyObject)
        {
            // A missing value or a non-int value becomes null through the as-cast, so the result
            // is 0.
            return (dependencyObject.GetValue(SourceIdProperty) as int?).GetValueOrDefault();
        }

        public static void SetSourceId(DependencyObject dependencyObject, int? value)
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
                    // Both null and 0 mean there is no image, so no lookup is made.
                    if (!DataSourceObject.HasValue || DataSourceObject == 0)
                    {
                        return null;
                    }

                    var brand = ClientBranding.Instance.SelectedBrand.Brand;
                    // force to ixrivik if it's not a Ixrivik kind of brand
                    var brandToFind = brand.IsIxrivikKindBrand() ? brand : Enumerations.Enum.Brand.Ixrivik;
                    // If the cache service is not available, Loading is returned, and Loading
                    // gives null when the service is still missing.
                    return imageCacheInstance != null ? imageCacheInstance.FindSynchronous(DataSourceObject.Value, Enumerations.Constants.ImageGroup.AdvisorFile, brandToFind, false) : Loading;
                }
                catch (Exception ex)
                {
                    // A failed lookup is recorded and replaced by the Loading image, so the
                    // binding never sees the exception.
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
                // A null id is looked up as 0.
                return imageCacheInstance != null ? imageCacheInstance.FindNonCachedLocalById(DataSourceObject.GetValueOrDefault(), Enumerations.Constants.ImageGroup.DefaultGroup) : null;
            }
        }
    }
}
