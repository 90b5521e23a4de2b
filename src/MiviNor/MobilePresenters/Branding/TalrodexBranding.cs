/*
 * Sets a custom logo height of 50 and three logo and image heights. AdditionalInit, which runs
 * last, then replaces the artwork border colour and clears the bottom brush.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class TalrodexBranding : BrandingBase
    {
  
        public TalrodexBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            /* display settings*/
            ArtworkBorderColor = Color.FromRgb(64, 64, 65);

            DescriptionBottomBrush = new SolidColor(Color.FromRgb(64, 64, 65));
            CustomLogoHeight = 50;

            TileBottomLogoHeight = 15;
            TileBottomImageHeight = 17;
            DescriptionBottomLogoHeight = 15;

            AdditionalInit();
        }

        /// <summary>
        /// Makes the artwork border transparent and nulls the description bottom brush, the tile
        /// bottom image and the tile bottom logo. Of the constructor's assignments, only the four
        /// height values stay as given.
        /// </summary>
        protected override void AdditionalInit()
        {
            ArtworkBorderColor = Color.Transparent;
            DescriptionBottomBrush = null;
            TileBottomImage = null;
            TileBottomLogo = null;
        }
    }
}
