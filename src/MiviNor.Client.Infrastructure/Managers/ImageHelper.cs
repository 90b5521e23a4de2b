/*
 * Resolves image ids and logo names to URIs through an IImageCacheService, returning a fallback
 * instead of letting errors escape. Job and machine lookups share the same embedded drawing
 * graphic as their fallback, use the default image group, and delegate to
 * GetUserImageUriByImageId. Brand logos go through a separate call that takes a file client and
 * needs no session.
 */
namespace MiviNor.Client.Infrastructure.Managers
{
    #region Using Directives

    using MiviNor.Client.Infrastructure;
    using MiviNor.Client.Infrastructure.Data;
    using MiviNor.Client.Infrastructure.Services;
    using MiviNor.Client.ServicesInterface.RemoteWrapper;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Common.Core;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Interface;
    using System;
    #endregion

    public static class ImageHelper
    {
        #region Public Methods

        /// <summary>
        /// The fallback is a pack URI to a graphic embedded in the client image resources assembly,
        /// used when the job has no image or the lookup fails.
        /// </summary>
        public static Uri GetJobImageUriByImageId(int imageId, IImageCacheService imageCacheService)
        {
            Uri defaultImageUri = new Uri("pack://application:8/MiviNorClientImageResources;component/EngineeringDrawingGraphics.png");
            return GetUserImageUriByImageId(imageId, imageCacheService, defaultImageUri, default(ImageGroup));
        }

        /// <summary>
        /// Behaves exactly like GetJobImageUriByImageId, with the same fallback image and image
        /// group.
        /// </summary>
        public static Uri GetMachineImageUriByImageId(int imageId, IImageCacheService imageCacheService)
        {
            Uri defaultImageUri = new Uri("pack://application:8/MiviNorClientImageResources;component/EngineeringDrawingGraphics.png");
            return GetUserImageUriByImageId(imageId, imageCacheService, defaultImageUri, default(ImageGroup));
        }

        /// <summary>
        /// Id 0 returns defaultUri without asking the cache. Otherwise a cache miss (null) or any
        /// exception also gives defaultUri. Because defaultUri is optional, callers that omit it
        /// can get null back.
        /// </summary>
        public static Uri GetUserImageUriByImageId(int imageId, IImageCacheService imageCacheService, Uri defaultUri = null, ImageGroup imageGroup = default(ImageGroup))
        {
            try
            {
                Uri imageUri;
                if (imageId == 0)
                {
                    imageUri = defaultUri;
                }
                else
                {
                    imageUri = imageCacheService.FindSynchronous(imageId, imageGroup) ?? defaultUri;
                }

                return imageUri;
            }
            catch (Exception)
            {
                return defaultUri;
            }
        }

        /// <summary>
        /// Returns null for an empty name, a missing file client or any failure. Logos are always
        /// fetched under the MiviNor brand.
        /// </summary>
        public static Uri GetBrandLogoByImageName(string imageName, IImageCacheService imageCacheService, IFileServiceClientWrapper fileClient)
        {
            if (string.IsNullOrEmpty(imageName)) return null;

            try
            {
                if (fileClient != null)
                {
                    return imageCacheService.GetImageWithoutSession(imageName, ImageType.BrandLogo, fileClient, Enumerations.Enum.Brand.MiviNor);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        #endregion
    }
}
