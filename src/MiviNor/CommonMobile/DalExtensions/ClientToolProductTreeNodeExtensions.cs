using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Common.DrateDex.Property;

namespace MiviNor.CommonMobile.DalExtensions
{
    /// <summary>
    /// Class containing extension methods for important helper methods on ClientToolProductTreeNode.
    /// </summary>
    public static class ClientToolProductTreeNodeExtensions
    {
        /// <summary>
        /// Gets the image path for the first image type that returns a non-empty image for imageTypeToId
        /// </summary>
        /// <param name="imageTypeToId"> The dictionary of image type to id </param>
        /// <param name="brand"> The brand </param>
        /// <param name="imageTypes"> The image types to try and find an image for. This list specifies the preferred order of image types to try. </param>
        /// <returns> The path of the best image matching input specification, or null if no match. </returns>
        public static string GetImage(this Dictionary<NodeImageType, IList<string>> imageTypeToId, Brand brand, params NodeImageType[] imageTypes)
        {
            // A null dictionary yields null rather than throwing, matching the no-match result.
            if(imageTypeToId == null)
            {
                return null;
            }

            foreach(var imageType in imageTypes)
            {
                // The one-element default holds null, so LastOrDefault gives null and the next
                // type is tried. With several ids, the last one wins.
                var imageId = imageTypeToId.TryGetValueOrDefault(imageType, new string[1]).LastOrDefault();
                // A type listed with an empty id list also gives null here and falls through to
                // the next type.
                if(imageId != null)
                {
                    return ImagePathProvider.Instance.GetImagePath(imageId, brand);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the image paths for the first image type that returns a non-empty image for imageTypeToId
        /// </summary>
        /// <param name="imageTypeToId"> The dictionary of image type to id </param>
        /// <param name="brand"> The brand </param>
        /// <param name="imageTypes"> The image types to try and find an image for. This list specifies the preferred order of image types to try. </param>
        /// <returns> The paths of the best image matching input specification, or empty list if no match. </returns>
        public static List<string> GetImages(this Dictionary<NodeImageType, IList<string>> imageTypeToId, Brand brand, params NodeImageType[] imageTypes)
        {
            // Returns an empty list, never null, so callers can enumerate the result directly.
            if (imageTypeToId == null)
            {
                return new List<string>();
            }

            foreach (var imageType in imageTypes)
            {
                // An empty list for a type counts the same as an absent type, and the next
                // preferred type is tried.
                var imageIds = imageTypeToId.TryGetValueOrDefault(imageType, new string[0]);
                if (imageIds.Count > 0)
                {
                    return imageIds.Select(x => ImagePathProvider.Instance.GetImagePath(x, brand)).ToList();
                }
            }

            return new List<string>();
            
        }

        /// <summary>
        /// Gets grade value.
        /// </summary>
        /// <returns>Grade Value</returns>
        public static string GradeValue(this Dictionary<PropId, string> modelProperties)
        {
            // A missing grade becomes an empty string, then surrounding whitespace is removed.
            return (modelProperties.PropertyValue(PropId.GradeValue) ?? "").Trim();
        }

        /// <summary>
        /// Gets the order number value.
        /// </summary>
        public static string OrderNumberValue(this Dictionary<PropId, string> modelProperties)
        {
            // Unlike the grade value, this is not trimmed.
            return modelProperties.PropertyValue(PropId.OrderNumberValue) ?? "";
        }

        /// <summary>
        /// Gets the catalog number value.
        /// </summary>
        /// <returns> The catalog number value. </returns>
        public static string CatalogNumberValue(this Dictionary<PropId, string> modelProperties)
        {
            // Returns the value of the first catalog-type property found in enumeration order;
            // null if there is none.
            return modelProperties.Where(x => PropertyUtil.IsCatalogProperty(x.Key)).Select(x => x.Value).FirstOrDefault();
        }

        /// <summary>
        /// Gets the value of the given property from the Properties collection attribute.
        /// </summary>
        /// <param name="property"> The property </param>
        /// <returns> The value of the given property, or null if property is not defined </returns>
        public static string PropertyValue(this Dictionary<PropId, string> modelProperties, PropId property)
        {
            // Scans every entry instead of using a keyed lookup, but returns the same value; null
            // when the key is absent.
            return modelProperties.Where(x => x.Key == property).Select(x => x.Value).FirstOrDefault();
        }

        /// <summary>
        /// Gets the value of the product description property from the Properties collection attribute.
        /// </summary>
        /// <returns> The value of the product description property, or null if not defined. </returns>
        public static string ProductDescriptionValue(this Dictionary<PropId, string> modelProperties)
        {
            // Returns null, not an empty string, when the property is absent.
            return modelProperties.PropertyValue(PropId.ProductDescriptionValue);
        }
    }
}
