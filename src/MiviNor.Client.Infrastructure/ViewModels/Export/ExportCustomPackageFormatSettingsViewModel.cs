/*
 * Builds the view model for the custom export package format setting from a set of export job
 * options. The constructor finds the package format option, fills a combo box with its enum
 * values, and wraps it with the option's checked state and name. It then preselects the value
 * flagged as selected, and the format-changed callback is handed to the combo box.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Shop;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Infrastructure.ViewModels.Export {
    public class ExportCustomPackageFormatSettingsViewModel : NotifyObject {
        /// <summary>
        /// Key used to find the package format entry among the supplied options.
        /// </summary>
        private const long ExportPackageFormatOptionId = 11L;

        public ExportCustomPackageFormatSettingsViewModel(
            IEnumerable<IExportJobOption> options,
            Action<ComboBoxViewModel<MiviNor.Enumerations.Shop.ExportJobOptionEnumValueDefinition>.ComboBoxItemViewModel<MiviNor.Enumerations.Shop.ExportJobOptionEnumValueDefinition>> formatChangedAction) {
            // A null options sequence gives null here and so the exception below, while two
            // options with this id make SingleOrDefault throw.
            var packageFormat = options?.SingleOrDefault(x => x.OptionId == ExportPackageFormatOptionId);
            if (packageFormat == null) {
                throw new Exception("Missing ExportPackageFormat Settings!");
            }

            // Items are ordered by enum value and pair each value with its display name.
            ExportPackageFormat = new CheckedControlViewModel<ComboBoxExportPackageFormatEnumValue>(
                new ComboBoxExportPackageFormatEnumValue(
                    packageFormat.EnumValues.OrderBy(p => p.Value).Select(x => new Tuple<ExportJobOptionEnumValueDefinition, string>(x.Value, x.Name)),
                    formatChangedAction,
                    "CustomExportPackageFormatComboBox"),
                packageFormat.IsSelected,
                packageFormat.Name,
                "CustomExportPackageFormatTextBlock");

            // set dropdown list to selected enum value            
            var selectedPackageFormat = packageFormat.EnumValues.FirstOrDefault(x => x.IsSelected);
            // With no value flagged as selected, the key falls back to the enum's default value.
            ExportPackageFormat.Control.SelectItemByKey(selectedPackageFormat?.Value ?? default(ExportJobOptionEnumValueDefinition));
        }
        public CheckedControlViewModel<ComboBoxExportPackageFormatEnumValue> ExportPackageFormat {
            get;
        }
    }
}
