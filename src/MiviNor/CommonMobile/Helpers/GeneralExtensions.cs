/*
 * Turns image references into the path strings that mobile views load. Desktop resource URIs
 * become lowercase paths in the bundled icon folder, other web URLs pass through, and ids or names
 * get a brand prefix. GetImageFromKeyValueModel picks the URI route or the brand route by the
 * model's runtime type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Common.Core;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Services;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.CommonMobile.Helpers
{
    public static class GeneralExtensions
    {
        /// <summary>
        /// Wraps an already computed value in a finished task.
        /// </summary>
        public static Task<T> FromResult<T>(this T result)
        {
            return Task.FromResult(result);
        }

        public static string UriToMobileImagePath(this Uri uri)
        {
            if (uri == null)
                return null;

            // The desktop rewrite is tried first, and only a null result, meaning "not a desktop
            // resource", falls through. The empty string returned for a default image is passed
            // back as is.
            string path = StringToMobileImagePath(uri.LocalPath);
            if (path != null)
                return path;

            // Any absolute URI whose text begins with http, https included, is returned whole;
            // anything else gives its local path.
            if (uri.AbsoluteUri.StartsWith("http"))
            {
                return uri.AbsoluteUri;
            }
            return uri.LocalPath;

        }

        public static string StringToMobileImagePath(this string path)
        {
            if (path == null)
                return null;

            if (path.Contains(Consts.DesktopImageResourceUrl))
            {
                // Default product and artwork images map to an empty string, meaning no image,
                // which is distinct from the null returned for non-desktop paths.
                if (path.Contains("DefaultProductImage.png"))
                    return "";

                if (path.Contains("DefaultArtworkImage.png"))
                    return "";
                
                // For example, "/MiviNorClientImageResources;component/Tools/Drill.png" becomes
                // "/Icons/FromDesktop/tools/drill.png". The whole remainder is lowercased.
                path = Consts.DesktopIcons + path.Replace(Consts.DesktopImageResourceUrl, "").ToLower();
                return path;
            }
            return null;
        }

        public static string GetImagePath(this int? imageId, Brand brand)
        {
            if (imageId == null || imageId.Value == 0)
                return "";

            return GetImagePath(imageId.ToString(), brand);
        }

        public static string GetImagePath(this string image, Brand brand)
        {
            if (string.IsNullOrEmpty(image))
                return "";

            // The brand enum is written by its name, so image "42" gives "<brand name>/42".
            return brand + "/" + image;
        }

        public static string GetImageFromKeyValueModel(this KeyValueModel model, IWorkflowAggregator workflowAggregator)
        {
            // Assembly nodes use their URI image; every other model uses its ImageName and the
            // aggregator's current brand.
            if (model is AssemblyNodeViewModel)
                return (model as AssemblyNodeViewModel).ItemImage.UriToMobileImagePath();

            return model.ImageName.GetImagePath(workflowAggregator.CurrentBrand);
        }
    }
}
