/*
 * Turns a sequence image id into an image from the image cache service, always in the
 * wizard-sequence group under the Ixrivik brand. Source does the cached lookup and Loading the
 * non-cached local one. GetImagePath reaches Source through a shared static instance.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Sequence images always come from the wizard-sequence group under the Ixrivik brand, whatever
    /// brand is selected.
    /// </summary>
    public class AsyncSequenceImageConverterHelper : AsyncConverterHelperBase<AsyncSequenceImageConverterHelper, int>
    {
        /// <summary>
        /// Shared by every GetImagePath call; each call overwrites the id the one before set.
        /// </summary>
        private static AsyncSequenceImageConverterHelper _instance = new AsyncSequenceImageConverterHelper();

        public static readonly DependencyProperty SourceIdProperty = CreateAttachedDependencyProperty("SourceId", Image.SourceProperty);

        public static Uri GetImagePath(int imageId)
        {
            // The id must be set before Source is read, because Source uses the current
            // DataSourceObject.
            _instance.DataSourceObject = imageId;
            return (Uri)_instance.Source;
        }

        public static int GetSourceId(DependencyObject dependencyObject)
        {
            return (int)dependencyObject.GetValue(SourceIdProperty);
        }

        public static void SetSourceId(DependencyObject dependencyObject, int value)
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
                    // An id of 0 means there is no image, so no lookup is made.
                    if (DataSourceObject == 0)
                    {
                        return null;
                    }
                    // Passes true as the last argument, where the advisor lookup passes false; a
                    // missing service falls back to Loading.
                    return imageCacheInstance != null ? imageCacheInstance.FindSynchronous(DataSourceObject, Enumerations.Constants.ImageGroup.WizardSequence, Brand.Ixrivik, true) : Loading;
                }
                catch (Exception ex)
                {
                    // A failed lookup is recorded and replaced by the Loading image, so bindings
                    // never see the exception.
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
                // Uses the same wizard-sequence group as Source, where the advisor loading image
                // uses the default group.
                return imageCacheInstance != null ? imageCacheInstance.FindNonCachedLocalById(DataSourceObject, Enumerations.Constants.ImageGroup.WizardSequence) : null;
            }
        }

    }
}
