/*
 * Builds a catalog tile from one branding item. The title is the item's NameIfNotImage, and no
 * image name or command is passed, so selection uses the base default. The logo is the item's own
 * image.
 */
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    /// <summary>The tile of one brand's catalog.</summary>
    public class BrandCatalogItemViewModel : CatalogItemViewModel
    {
        private readonly ClientBrandingItem _brandingItem;

        public BrandCatalogItemViewModel(ClientBrandingItem brandingItem, IImageCacheService cacheService)
            : base(cacheService, brandingItem.NameIfNotImage, null, null, true)
        {
            Brand = brandingItem.Brand;
            _brandingItem = brandingItem;
        }

        /// <summary>
        /// Overrides the base lookup by image name, which would find nothing here because no image
        /// name is given.
        /// </summary>
        public override ImageSource BrandLogo => _brandingItem.Image;

        /// <summary>Picking the tile: the same as selecting it.</summary>
        public ICommand ToolPressedCommand => SelectCommand;
    }
}
