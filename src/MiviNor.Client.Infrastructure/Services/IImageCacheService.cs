using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System;

namespace MiviNor.Client.Infrastructure.Services
{

    /// <summary>
    /// Resolves image ids or names to local URIs and downloads missing images from the server.
    /// Lookup by id also needs the image group, because ids alone can collide. FindSynchronous
    /// returns null on failure, while TryFindFromLocalOrServer returns false.
    /// GetImageWithoutSession and GetImageUriFromLocalStorage only build a path and do not check
    /// that the file exists, so callers must handle a URI that points to no file. The non-cached
    /// lookups return null when nothing is found. The brand parameter defaults to Unknown when it
    /// is not given.
    /// </summary>
    public interface IImageCacheService
    {

        #region GetSynchronous
        /// <summary>
        /// Returns the cached imageuri that corresponds to the given ImageId. 
        /// If the image is not in the local cache, then this method retrieves it
        /// from the server and puts it in the local cache. This method returns
        /// null if the image could not be found or copied to the local cache.
        /// Uses the currently logged on user to retrieve the image.
        /// </summary>
        /// <param name="imageId">Id of the image to retrieve.</param>
        /// <param name="imageGroup">Type of image imageId references.</param>
        /// <param name="brand"></param>
        /// <param name="useRuleArea"></param>
        /// <returns>Local uri of resource, null if could not find resource.</returns>
        Uri FindSynchronous(int imageId, ImageGroup imageGroup, Brand brand = Brand.Unknown, bool useRuleArea = false);
        #endregion

        #region Synchronous Find methods that can be called by ImageGetters

        /// <summary>
        /// Uses the currently logged on user to retrieve the image.
        /// </summary>
        /// <param name="imageName"></param>
        /// <param name="imageType"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        Uri FindSynchronous(string imageName, ImageType imageType, Brand brand = Brand.Unknown);

        /// <summary>
        /// Provides an uri to an image, if the image is not currently in the local cache it will attempt to 
        /// copy it from our internal image store on the server and then return that uri for a local path to the image.
        /// </summary>
        /// <param name="imageId">Base the brand on the ID being passed in, since there are collisions at times.</param>
        /// <param name="imageGroup"></param>
        /// <param name="imageUri"></param>
        /// <param name="brand"></param>
        /// <param name="useRuleArea"></param>
        /// <returns></returns>
        bool TryFindFromLocalOrServer(int imageId, ImageGroup imageGroup, 
            out Uri imageUri, Brand brand = Brand.Unknown, bool useRuleArea = false);

        /// <summary>
        /// Provides an uri to an image, if the image is not currently in the local cache it will attempt to 
        /// copy it from our internal image store on the server and then return that uri for a local path to the image.
        /// </summary>
        /// <param name="imageName">File name of the image</param>
        /// <param name="imageType"></param>
        /// <param name="imageUri"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        bool TryFindFromLocalOrServer(string imageName, ImageType imageType, out Uri imageUri,
            Brand brand = Brand.Unknown);

        /// <summary>
        /// Returns an uri to a local file cache, which may or may not actually exist, but will
        /// be a valid location where an image should be if it exists.  This method does NOT check for existence.
        /// </summary>
        /// <param name="imageName">File name of the image</param>
        /// <param name="imageType"></param>
        /// <param name="fileClient"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        Uri GetImageWithoutSession(string imageName, ImageType imageType, IFileServiceClientWrapper fileClient,
            Brand brand = Brand.Unknown);

        /// <summary>
        /// Returns an uri to an image packed in the application resources, which may or may not actually exist.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Uri GetImageUriFromApplicationResources(string name);

        /// <summary>
        /// Returns an uri to a local file, which may or may not actually exist, but will
        /// be a valid location where the file should be if it exists.  This method does NOT check for existence.
        /// </summary>
        /// <param name="name">File name of the image</param>
        /// <param name="imageType"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        Uri GetImageUriFromLocalStorage(string name, ImageType imageType, Brand brand);

        /// <summary>
        /// Tries to find a non-cached local image with the provided name
        /// </summary>
        /// <param name="name">The name of the file to find</param>
        /// <returns>An Uri for the image to find or null if the image doesn't exist in the non-cached local store</returns>
        Uri FindNonCachedLocal(string name);

        /// <summary>
        /// Tries to find a non-cached local image with the provided id
        /// </summary>
        /// <param name="id">The id of the image to find</param>
        /// <param name="imageGroup">The group of the image to find</param>
        /// <returns>An Uri for the image to find or null if the image doesn't exist in the non-cached local store</returns>
        Uri FindNonCachedLocalById(int id, ImageGroup imageGroup);

        #endregion
    }
}
