/*
 * Builds the view models that make up a tool assembly tree and searches those trees. Tool property
 * values are read from an ObjectPropertyValueAccessor into a string dictionary keyed by property
 * id. A misc tools group is built with one item view model per misc item, and the shopping cart
 * visibility for the group and every item comes from the brand's e-commerce access. Other lookups
 * walk from a node up to the top-level AssemblyViewModel in an IAssemblage, either by recursive
 * search or by the known parent layout of each node type.
 */
using System;
using Constants = MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Services;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.Managers
{
    public static class AssemblyHelper
    {
        public static Dictionary<Constants.PropId, string> GetToolPropertiesFromPropertyAccessor(ObjectPropertyValueAccessor propertyAccessor, long toolObjectId)
        {   // When items are about to be dropped on the target tool instance (will replace the tool), we get tool's property values from accessors.

            // FirstOrDefault over longs yields 0 when the id is absent, so the nullable always has
            // a value and the > 0 check is what detects a missing or non-positive id.
            long? objId = propertyAccessor.ObjectIds.FirstOrDefault(t => t == toolObjectId);
            if (objId.Value > 0)
            {
                // Numeric values win over string values and are stored as their ToString text;
                // ToDictionary throws if two properties report the same PropertyId.
                var dict = propertyAccessor.PropertyIds
                    .Select(p =>
                    {   // For the given tool, we try to find values of all properties into our dict.
                        IObjectPropertyValue property;
                        propertyAccessor.TryGet(objId.Value, p, out property);
                        return property;
                    })
                    .Where(q => q != null)
                    .ToDictionary(p => p.PropertyId, p => p.NumericValue.HasValue ? p.NumericValue.ToString() : p.StringValue);
                return dict;
            }

            // An unknown tool id gives an empty dictionary rather than null.
            return new Dictionary<Constants.PropId, string>();
        }

        public static AssemblyMiscToolsGroupViewModel CreateMiscToolsGroupViewModel(IContext context, IToolAssembly assembly, IEnumerable<IMiscItemInfo> miscItems, ICommand shoppingCartCommand, Action<IMiscItemInfo> updateMiscItemInfo, ItemOriginType targetType, Enum.Brand brand, ItemPartNumberHandler partNumberModifiedHandler = null)
        {
            // Computed once and applied to the group and to each item, so all of them show or hide
            // the cart together.
            var isECommerceAvailable = ClientBranding.CanAccessECommerce(brand);
            var miscGroup = new AssemblyMiscToolsGroupViewModel(assembly, targetType);
            miscGroup.Brand = brand;
            miscGroup.ShoppingCartCommand = shoppingCartCommand;
            miscGroup.IsShoppingCartVisible = isECommerceAvailable;

            foreach (var misc in miscItems)
            {
                var miscItem = new AssemblyMiscItemViewModel(context, assembly, misc, miscGroup, context.Get<IImageCacheService>(), shoppingCartCommand ,updateMiscItemInfo,targetType);
                // Images are loaded only for items whose spare part flag is null or false.
                if (misc.ProductInfo.IsSparePart.HasValue == false || misc.ProductInfo.IsSparePart == false)
                {
                    var fileName = misc.ImageName;
                    miscItem.UpdateItemImage(fileName);
                }
                miscItem.IsShoppingCartVisible = isECommerceAvailable;
                miscGroup.Items.Add(miscItem);
            }

            // The handler is optional and is wired only after all items exist, so every item and
            // its spare parts receive it.
            if(partNumberModifiedHandler != null)
            {
                SetPartNumberModificationListener(miscGroup, partNumberModifiedHandler);
            }

            return miscGroup;
        }

        private static void SetPartNumberModificationListener(AssemblyMiscToolsGroupViewModel miscGroup, ItemPartNumberHandler partNumberModifiedHandler)
        {
            // Items of other types are skipped by OfType; each call adds the handler again, so
            // calling it twice subscribes twice.
            foreach (var miscItem in miscGroup.Items.OfType<AssemblyMiscItemViewModel>())
            {
                miscItem.OnItemPartNumberModified += partNumberModifiedHandler;
                foreach (var spare in miscItem.Items.OfType<SparePartViewModel>())
                {
                    spare.OnItemPartNumberModified += partNumberModifiedHandler;
                }
            }
        }

        public static AssemblyToolItemViewModel CreateAssemblyToolItemViewModel(IContext context, IToolAssembly toolAssembly, IToolItem toolItem, Constants.Units unit, ICommand shoppingCartCommand, ItemOriginType targetType)
        {
            return new AssemblyToolItemViewModel(context, toolAssembly, toolItem, unit, shoppingCartCommand, targetType);
        }

        public static SparePartViewModel CreateSparePartViewModel(IToolProductSparePart sparePart, AssemblyNodeViewModel parent, IImageCacheService imageCacheService, ICommand shoppingCartCommand, ItemOriginType targetType)
        {
            // The spare part's ObjectId is passed as the node id.
            return new SparePartViewModel(sparePart, parent, sparePart.ObjectId, imageCacheService, shoppingCartCommand, targetType);
        }

        /// <summary>
        /// Returns the top-level assembly whose subtree contains targetChild at any depth, or null
        /// when no assembly holds it.
        /// </summary>
        public static AssemblyViewModel FindParentRecursively(IAssemblage parentViewModel, AssemblyNodeViewModel targetChild)
        {
            foreach (var p in parentViewModel.AssembliesCollection)
            {
                var searchResult = FindParentRecursivelyCore(p.Items, targetChild);
                if (searchResult != null)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search that returns the child at the current level that either is the target
        /// or contains it; callers only test the result for null. The foreach cast throws if a
        /// child is not an AssemblyNodeViewModel.
        /// </summary>
        private static AssemblyNodeViewModel FindParentRecursivelyCore(IEnumerable<KeyValueModel> children, KeyValueModel targetChild)
        {
            foreach (AssemblyNodeViewModel child in children)
            {
                // Casting both sides to object forces reference equality and bypasses any
                // overloaded == operator.
                if ((object)child == (object)targetChild)
                {
                    return child;
                }

                var searchResult = FindParentRecursivelyCore(child.Items, targetChild);
                if (searchResult != null)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Currently fixed to find parent assembly only.
        /// </summary>
        /// <returns></returns>
        public static AssemblyViewModel FindParentAssembly(AssemblyNodeViewModel item, IAssemblage parentViewModel)
        {
            // Tool items and misc groups sit directly in an assembly's Items.
            if (item is AssemblyToolItemViewModel || item is AssemblyMiscToolsGroupViewModel)
            {   //AssemblyToolItemViewModel
                return parentViewModel.AssembliesCollection.FirstOrDefault(parent => parent.Items.Contains(item));
            }
            else if (item is SparePartViewModel)
            {   // SparePartViewModel
                var part = item as SparePartViewModel;
                // A spare part under a misc item is two levels down: spare part, misc item, misc
                // group, then assembly, so the group is what the assembly contains.
                if (part.Parent is AssemblyMiscItemViewModel)
                {
                    var parentGroup = (part.Parent as AssemblyMiscItemViewModel).Parent as AssemblyMiscToolsGroupViewModel;
                    return parentViewModel.AssembliesCollection.FirstOrDefault(parent => parent.Items.Contains(parentGroup));
                }
                else
                {
                    // Otherwise the spare part's parent is itself a direct child of the assembly.
                    return parentViewModel.AssembliesCollection.FirstOrDefault(parent => parent.Items.Contains(part.Parent));
                }
            }
            else if (item is AssemblyMiscItemViewModel)
            {   // AssemblyMiscItemViewModel
                var misc = item as AssemblyMiscItemViewModel;
                // A misc item's parent is the misc group held directly by the assembly.
                return parentViewModel.AssembliesCollection.FirstOrDefault(parent => parent.Items.Contains(misc.Parent));
            }

            // Any other node type has no parent assembly lookup and yields null.
            return null;
        }
    }
}
