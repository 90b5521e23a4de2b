/*
 * Sets a solid RGB (170, 30, 30) description background above a black description bottom brush 11
 * high. The features border has a margin of 10 on the left and 3 at the bottom, and the tile
 * bottom logo and image are 28 and 21 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;
using System.Windows;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class CommandBranding : BrandingBase
    {
        public CommandBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            /* display settings*/
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(170, 30, 30));
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(0, 0, 0));
            FeaturesBorderMargin = new Thickness(10, 0, 0, 3);

            DescriptionBottomHeight = 11;
            TileBottomLogoHeight = 28;
            TileBottomImageHeight = 21;

            AdditionalInit();
        }
    }
}
