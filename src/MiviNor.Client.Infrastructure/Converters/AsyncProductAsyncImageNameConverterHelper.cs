/*
 * Resolves product images by file name. GetImagePath builds a throwaway helper holding the name
 * and reads its Source, which looks the name up as a Product image through the base helper's
 * FindImageSynchronous.
 */
using System;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncProductAsyncImageNameConverterHelper : AsyncImageNameConverterHelper<AsyncProductAsyncImageNameConverterHelper>
    {
        public static Uri GetImagePath(string imageName)
        {
            return new AsyncProductAsyncImageNameConverterHelper { DataSourceObject = imageName }.Source;
        }

        public Uri Source
        {
            get
            {
                try
                {
                    // Failures give null, meaning no image, rather than a placeholder.
                    return FindImageSynchronous(DataSourceObject, ImageType.Product);
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    // Exceptions are recorded in ExceptionsCollector instead of reaching the
                    // caller.
                    return null;
                }
            }
        }
    }
}
