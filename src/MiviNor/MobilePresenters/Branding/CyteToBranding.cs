/*
 * Uses RGB (17, 76, 151) for both the artwork border and the description text, on a solid RGB
 * (190, 187, 50) description background, with a 20-high tile bottom image.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;
using System.Windows;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class CyteToBranding : BrandingBase
    {
        public CyteToBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            ArtworkBorderColor = Color.FromRgb(17, 76, 151);
            DescriptionTextColor = Color.FromRgb(17, 76, 151);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(190, 187, 50));

            TileBottomImageHeight = 20;
            DescriptionBottomLogoHeight = 104;

            AdditionalInit();
        }

        /// <summary>
        /// The constructor calls this as its last step, so DescriptionBottomLogoHeight ends at 60
        /// and the 104 assigned there does not outlast construction.
        /// </summary>
        protected override void AdditionalInit()
        {
            DescriptionBottomLogoHeight = 60;
        }
    }
}
