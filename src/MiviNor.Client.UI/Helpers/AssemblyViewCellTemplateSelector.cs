/*
 * Selects cell templates for the assembly view: among assembly nodes, add-related-item entries,
 * the miscellaneous tools group and all remaining nodes each get their own template, while items
 * that are not assembly nodes get none.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Helpers
{
    public class AssemblyViewCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RelatedItemTemplate { get; set; }
        public DataTemplate AssemblyItemTemplate { get; set; }
        public DataTemplate MiscellaneousItemGroupTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is AssemblyNodeViewModel)
            {
                // The specific kinds are tested before the fallback, and in this order, so an item
                // matching both tests gets RelatedItemTemplate.
                if (item is AddRelatedItemViewModel)
                {
                    return RelatedItemTemplate;
                }
                else if (item is AssemblyMiscToolsGroupViewModel)
                {
                    return MiscellaneousItemGroupTemplate;
                }
                else
                {
                    return AssemblyItemTemplate;
                }
            }

            // Null here means WPF applies no template for non-node items.
            return null;
        }
    }
}
