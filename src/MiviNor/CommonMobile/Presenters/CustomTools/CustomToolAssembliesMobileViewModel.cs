/*
 * Wraps a custom-tool-assemblies view model and turns its assembly details into a three-column
 * spreadsheet model for display. The constructor stores the wrapped model and then builds the
 * spreadsheet at once, so SpreadSheet is set as soon as construction finishes. Calling
 * RegenerateSpreadsheet again builds a new spreadsheet and replaces the old one. The name header
 * comes from localized resources, while the catalog-number and order-number headers come from the
 * wrapped model.
 */
using System.Collections.Generic;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.ToolLibrary;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.CustomTools
{
    public class CustomToolAssembliesMobileViewModel : ModelBase
    {
        public CustomToolAssembliesViewModel DalViewModel { get; private set; }

        public SpreadSheetModel SpreadSheet { get; set; }

        public CustomToolAssembliesMobileViewModel(CustomToolAssembliesViewModel dalViewModel)
        {
            // This must be assigned before RegenerateSpreadsheet runs, because that method reads
            // the headers and the detail list from DalViewModel.
            DalViewModel = dalViewModel;

            RegenerateSpreadsheet();
        }

        public void RegenerateSpreadsheet()
        {
            // Each column definition is keyed by the string passed to its constructor ("Name",
            // "CatalogNumber", "OrderNumber"), and all three are visible string columns.
            var columnDefinitions = new List<SpreadsheetColumnDefinition>
            {
                  new SpreadsheetColumnDefinition("Name")
                {
                    Header = Resource.AssemblyName,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },
                new SpreadsheetColumnDefinition("CatalogNumber")
                {
                    Header = DalViewModel.CatalogNumberHeader,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },
                new SpreadsheetColumnDefinition("OrderNumber")
                {
                    Header = DalViewModel.OrderNumberHeader,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                }
            };

            // No activity view model is passed; each column sets its own cell template selector.
            var creator = new SpreadsheetFromDalModelCreator(activityViewModel: null, columnDefinitions: columnDefinitions);
            // SpreadSheet is a plain auto-property, so this assignment raises no property-change
            // notification from this class.
            SpreadSheet = creator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.AssemblyCustomToolDetails);
        }
    }
}
