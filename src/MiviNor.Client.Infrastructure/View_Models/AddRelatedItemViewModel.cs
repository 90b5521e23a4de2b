using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Infrastructure.View_Models
{
    /// <summary>
    /// Row of the assembly tree that offers a group of related items to add; pressing it starts
    /// picking an item of that group into the assembly.
    /// </summary>
    public class AddRelatedItemViewModel : AssemblyNodeViewModel
    {
        public AddRelatedItemViewModel(IToolAssembly toolAssembly, IRelatedItemsGroup relatedItemsGroup, ItemOriginType targetType)
            : base(targetType, relatedItemsGroup.Brand)
        {
            CatalogNumber = relatedItemsGroup.Name;
            ImageName = relatedItemsGroup.ImageName;
            PressedCommand = new SimpleCommand(o => toolAssembly.StartPickingRelatedToolItem(relatedItemsGroup, relatedItemsGroup.Filters, relatedItemsGroup.RelatedAssemblyItemBrand));
        }
    }
}
