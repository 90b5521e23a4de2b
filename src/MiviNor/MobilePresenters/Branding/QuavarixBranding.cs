/*
 * Builds the description background in two steps. The constructor sets a solid RGB (0, 151, 194)
 * brush, black text, a custom logo height of 30 and two logo heights, and then AdditionalInit
 * turns that brush into a gradient.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class QuavarixBranding : BrandingBase
    {
        public QuavarixBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {

            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(0, 151, 194));
            DescriptionTextColor = Color.FromRgb(00, 00, 00);

            CustomLogoHeight = 30;

            TileBottomLogoHeight = 18;
            DescriptionBottomLogoHeight = 30;
            
            AdditionalInit();
        }

        protected override void AdditionalInit()
        {
            // The hard cast requires DescriptionBackgroundBrush to still be the SolidColor set in
            // the constructor. The result runs from that colour at offset 0.25 to white at 0.75.
            var startColor = ((SolidColor)DescriptionBackgroundBrush).Color;
            DescriptionBackgroundBrush = new LinearGradient(0, 
                                          new[] { 0.25, 0.75}, 
                                          new[]
                                          {
                                              startColor,
                                              Color.White
                                          });

        }
    }
}
