/*
 * Chooses row styles for the assembly grid: assembly nodes get the assembly row style, a
 * miscellaneous tools group node gets its own style, and any other item keeps the base selector's
 * style.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Helpers
{
    public class AssemblyGridRowStyleSelector : StyleSelector
    {
        public Style AssemblyItemRowStyle { get; set; }
        public Style MiscellaneousItemGroupRowStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            #region Method Data

            // The base result is kept for items that are not assembly nodes.
            var returnValue = base.SelectStyle(item, container);

            #endregion
          
            if (item is AssemblyNodeViewModel)
            {
                returnValue = AssemblyItemRowStyle;
                // This test runs after the node style is set, so a group item that is also a node
                // overrides it.
                if (item is AssemblyMiscToolsGroupViewModel)
                {
                    returnValue = MiscellaneousItemGroupRowStyle;
                }
            }

            return returnValue;
        }
    }
}
