using System;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    ///     Image name and brand.
    ///     NOTE: Do not remove the comparison functions. This is required for sorting purpose.
    /// </summary>
    public class BrandedImageName : IComparable
    {
        /// <summary>
        ///     Gets or sets the name of the image.
        /// </summary>
        /// <value>The name of the image.</value>
        public string ImageName { get; set; }

        /// <summary>
        ///     Gets or sets the brand.
        /// </summary>
        /// <value>The brand.</value>
        public Brand Brand { get; set; }

        /// <summary>
        ///     Gets or sets the image type.
        /// </summary>
        /// <value>The image type.</value>
        public ImageType? ImageType { get; set; }

        /// <summary>
        ///     The comparison logic sorts on brand and then on name. This ensures that all records for a given brand are sorted
        ///     alphabetically by name.
        /// </summary>
        public int CompareTo(object other)
        {
            // A non-BrandedImageName argument (including null) gives a null here, which the next
            // check turns into the lowest possible result.
            BrandedImageName otherName = other as BrandedImageName;

            if (otherName == null)
            {
                // Sorts this instance before any object that is not a BrandedImageName, so mixed
                // lists keep branded names after foreign entries in reverse order.
                return int.MinValue;
            }

            // Brands compare by their enum name text, not their numeric value, ignoring case.
            int result = String.Compare(Brand.ToString(), otherName.Brand.ToString(), StringComparison.OrdinalIgnoreCase);

            if (result == 0)
            {
                // Only breaks ties within the same brand; a null ImageName sorts before any
                // non-null name.
                result = String.Compare(ImageName, otherName.ImageName, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }
    }
}
