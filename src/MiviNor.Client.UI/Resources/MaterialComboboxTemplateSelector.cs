/*
 * Chooses combo box templates for material items: advanced material items get the advanced
 * template, other material items the material template, and anything else none.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Material;

namespace MiviNor.Client.UI.Resources
{
    public class MaterialComboboxTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MaterialTemplate { get; set; }
        public DataTemplate AdvancedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item,
            DependencyObject container)
        {
            // The advanced test runs first, so an advanced item that is also a
            // MaterialItemViewModel gets AdvancedTemplate.
            if (item is AdvancedMaterialItemViewModel)
            {
                return AdvancedTemplate;
            }
            return item is MaterialItemViewModel ? MaterialTemplate : null;
        }
    }
}
