/*
 * Builds brand-prefixed image paths through one shared instance. Each brand's publisher text is
 * cached in a static dictionary, so that conversion runs once per brand.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.CommonMobile.Interfaces
{
    public class ImagePathProvider
    {
        private static readonly Dictionary<Brand, string> Dictionary = new Dictionary<Brand, string>();

        private ImagePathProvider()
        {
        }

        public string GetImagePath(int? imageId, Brand brand)
        {
            // Null and zero ids both give an empty string.
            if (imageId == null || imageId.Value == 0)
                return "";

            return GetImagePath(imageId.ToString(), brand);
        }

        public string GetImagePath(string image, Brand brand)
        {
            if (string.IsNullOrEmpty(image))
                return "";

            // Default stands for the brand in use: the selected one, else the app's default brand.
            if (brand == Brand.Default)
            {
                brand = ClientBranding.Instance.SelectedBrand?.Brand ?? ClientBranding.Instance.DefaultBrand;
            }

            // A brand's prefix is computed on its first request and then reused from the static
            // cache for the life of the process.
            string path = Dictionary.GetValueOrDefault(brand, null);
            if (path == null)
            {
                Dictionary[brand] = path = Converters.GetPublisherOfBrand(brand).ToString();
            }
            // For example, image "42" for a brand whose publisher text is P gives "P/42".
            return path + "/" + image;
        }

        /// <summary>
        /// This is the only instance, because the constructor is private.
        /// </summary>
        public static readonly ImagePathProvider Instance = new ImagePathProvider();
    }
}
