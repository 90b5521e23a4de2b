/*
 * Returns the customer part number template for key-value items that are also assembly nodes, and
 * defers to the base selector for every other item, including non-key-value ones.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Helpers
{
    public class CustomerPartNumberTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CustomerPartNumberTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is KeyValueModel obj))
            {
                return base.SelectTemplate(item, container);
            }

            #region CHeck Part 

            // An item has to be both a KeyValueModel and an AssemblyNodeViewModel to get the
            // custom template.
            var isProgramNode = obj is AssemblyNodeViewModel;

            #endregion
            return isProgramNode ? CustomerPartNumberTemplate : base.SelectTemplate(item, container);
        }
    }
}
