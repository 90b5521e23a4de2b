using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Image id and brand.
    /// </summary>
    public class BrandedImageId
    {
        /// <summary>
        /// Gets or sets the image identifier.
        /// </summary>
        /// <value>The image identifier.</value>
        public int ImageId { get; set; }

        /// <summary>
        /// Gets or sets the brand.
        /// </summary>
        /// <value>The brand.</value>
        public Brand Brand { get; set; }
    }
}
