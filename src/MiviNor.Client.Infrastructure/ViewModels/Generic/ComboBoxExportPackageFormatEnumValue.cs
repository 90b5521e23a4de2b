/*
 * Gives the combo box over export job option values a type of its own; it adds nothing and passes
 * the items, the selection-changed action and the automation id to the base.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Generic
{
    using System;
    using System.Collections.Generic;
    using MiviNor.Enumerations.Shop;

    public class ComboBoxExportPackageFormatEnumValue : ComboBoxViewModel<ExportJobOptionEnumValueDefinition>
    {
        public ComboBoxExportPackageFormatEnumValue(IEnumerable<Tuple<ExportJobOptionEnumValueDefinition, string>> items,
            Action<ComboBoxItemViewModel<ExportJobOptionEnumValueDefinition>> selectionChanged, string automationId)
            : base(items, selectionChanged, automationId)
        {
        }
    }
}
