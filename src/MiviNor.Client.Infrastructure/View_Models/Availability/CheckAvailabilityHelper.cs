/*
 * Gathers the order numbers and product infos of a list's rows and opens the global availability
 * dialog with them. The selection is flattened first: an assembly row is replaced by its items
 * plus each item's direct children, and any other row stays as it is. Each tool, misc item, spare
 * part or library item row that has both a brand and an order number adds its order number to a
 * map keyed by brand, then by object id. Tool and misc rows also add their product info. A new
 * ShowGlobalAvailabilityViewModel then receives both collections and the source name, and shows
 * the dialog for the owner.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Availability
{
    /// <summary>
    /// Opens the availability dialog for the rows of an assembly list. An assembly row stands for
    /// all its items; the source name tells the dialog where the rows come from.
    /// </summary>
    public class CheckAvailabilityHelper
    {
        private readonly AssemblyListBaseViewModel _owner;
        private readonly string _sourceName;

        /// <summary>
        /// The context argument is not stored; only the owner and the source name are kept for
        /// later calls.
        /// </summary>
        public CheckAvailabilityHelper(IContext context, AssemblyListBaseViewModel owner, string sourceName)
        {
            _owner = owner;
            _sourceName = sourceName;
        }

        public void CheckAvailability(List<AssemblyNodeViewModel> items)
        {
            var orderNumbers = new Dictionary<Brand, Dictionary<long, string>>();
            var productInfos = new List<IToolProductInfo>();

            // Flattening goes one level below an assembly's items. For example, an assembly with
            // items A (child B, which has child D) and C yields A, B, C; D is not visited, and the
            // assembly row itself is never yielded.
            foreach (var node in items.SelectMany(i => i is AssemblyViewModel ? i.Items.SelectMany(c => new[] { c }.Concat(c.Items)) : new[] { i }))
            {
                long objectId;
                IToolProductInfo productInfo = null;
                switch (node)
                {
                    case AssemblyToolItemViewModel tool:
                        objectId = tool.ToolItem.Info.ObjectId;
                        productInfo = tool.ToolItem.Info.ProductInfo;
                        break;
                    case AssemblyMiscItemViewModel misc:
                        objectId = misc.ItemInfo.ObjectId;
                        productInfo = misc.ItemInfo.ProductInfo;
                        break;
                    case SparePartViewModel part:
                        objectId = part.ObjectId;
                        break;
                    case ToolLibraryItemViewModel libraryItem:
                        objectId = libraryItem.ObjectId;
                        break;
                    // Rows of any other type add nothing, not even when they carry a brand and an
                    // order number.
                    default:
                        continue;
                }

                // A row without a brand or order number is dropped entirely, so its product info
                // is not collected either.
                if (node.Brand == null || string.IsNullOrEmpty(node.OrderNumber))
                {
                    continue;
                }

                if (!orderNumbers.TryGetValue(node.Brand.Value, out var byObjectId))
                {
                    orderNumbers[node.Brand.Value] = byObjectId = new Dictionary<long, string>();
                }

                // When two rows share a brand and an object id, the later row's order number
                // overwrites the earlier one. Product infos are not deduplicated.
                byObjectId[objectId] = node.OrderNumber;
                if (productInfo != null)
                {
                    productInfos.Add(productInfo);
                }
            }

            // The dialog is opened even when nothing was collected, with empty collections.
            new ShowGlobalAvailabilityViewModel(orderNumbers, productInfos, _sourceName).OnShowAvailability(_owner);
        }
    }
}
