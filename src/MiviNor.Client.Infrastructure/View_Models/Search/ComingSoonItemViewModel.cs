/*
 * Catalog item built from an image alone: the base constructor gets nulls and false for its other
 * arguments, and selecting it does nothing.
 */
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    public class ComingSoonItemViewModel : CatalogItemViewModel
    {

        public ComingSoonItemViewModel(IImageCacheService cacheService, string imageName) : base(cacheService, null, imageName, null, false)
        {
        }

        protected override void HandleItemSelected(object obj)
        {
        }
    }
}
