/*
 * Declares the brand-specific images, each given as a string, that IBrandCatalog exposes through
 * ImageResources.
 */
namespace MiviNor.Client.BrandInterface
{
    public interface IBrandImageResources
    {
        string ArtworkBottom { get; }
        string Logo { get; }
        string SubLogo { get; }
        string TileLogo { get; }
        string TileBottom { get; }
        string TileLogoRight { get; }
        string TileLogoBackground { get; }
        string CustomLogo { get; }
    }
}
