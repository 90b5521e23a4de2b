/*
 * Per-brand logo images returned as WPF ImageSource objects for display.
 */
using MiviNor.Enumerations.Enum;
using System.Windows.Media;

namespace MiviNor.Client.ServicesInterface.Branding
{
    public interface IBrandCatalogImageResources
    {
        ImageSource GetCustomLogo(Brand brand);
        ImageSource GetLogo(Brand brand);
        ImageSource GetSubLogo(Brand brand);
        ImageSource GetTileLogoRight(Brand brand);
    }
}
