/*
 * Lists image types numbered 0 to 20, with Undefined as the zero default. Icon and IconImages, and
 * Product and ProductImage, are separate values, so matching one does not match the other.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum ImageType
	{
        Undefined = 0,
        PrimaryImage = 1,
        ArtCallout = 2,
        ArtTool = 3,
        ArtISO = 4,
        ApplicationIcon = 5,
        ReferenceImage = 6,
        ComponentImage = 7,
        AssemblyImage = 8,
        Gallery = 9,
        IconImages = 10,
        ProductImage = 11,
        Artwork = 12,
        BrandLogo = 13,
        Icon = 14,
        FolderIcon = 15,
        Thumbnail = 16,
        Connection = 17,
        Simple = 18,
        OSDrawing = 19,
        Product = 20,
    }
}
