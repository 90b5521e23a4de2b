/*
 * Resolves an artwork image by name. Its own ImageName attached property and Source hide the
 * inherited members, so the lookup uses the artwork image type.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncArtworkAsyncImageNameConverterHelper: AsyncImageNameConverterHelper<AsyncArtworkAsyncImageNameConverterHelper>
    {
        /// <summary>
        /// The new modifier hides the inherited ImageNameProperty, so the accessors below use this
        /// artwork-specific registration.
        /// </summary>
        public new static readonly DependencyProperty ImageNameProperty = CreateAttachedDependencyProperty("ImageName", Image.SourceProperty);

        public static string GetImageName(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(ImageNameProperty);
        }

        public static void SetImageName(DependencyObject dependencyObject, string value)
        {
            dependencyObject.SetValue(ImageNameProperty, value);
        }

        public new Uri Source
        {
            get
            {
                try
                {
                    // The stored image name goes to FindImageSynchronous with ImageType.Artwork.
                    return FindImageSynchronous(DataSourceObject, ImageType.Artwork);
                }
                catch (Exception ex)
                {
                    // On failure the error is recorded and null is returned, so no image is shown.
                    ExceptionsCollector.Add(ex);
                    return null;
                }
            }
        }
    }
}
