using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Data;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Common.ClientLocalizableResources;
using System.Windows;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView
{
    /// <summary>
    /// Class ListFreeFormConnectionsMobileViewModel.
    /// Implements the <see cref="ModelBase" />
    /// </summary>
    /// <seealso cref="ModelBase" />
    public class ListFreeFormConnectionsMobileViewModel : ModelBase
    {
        // ***********************************************************************
        // Properties
        // ***********************************************************************

        /// <summary>
        /// Gets the dal view model.
        /// </summary>
        /// <value>The dal view model.</value>
        public ListFreeFormConnectionsViewModel DalViewModel { get; private set; }

        /// <summary>
        /// Gets the spread sheet.
        /// </summary>
        /// <value>The spread sheet.</value>
        public SpreadSheetModel SpreadSheet { get; private set; }

        /// <summary>
        /// Initializes the specified dal model.
        /// </summary>
        /// <param name="dalModel">The dal model.</param>
        public void Initialize(ListFreeFormConnectionsViewModel dalModel)
        {
            // Builds the grid once; later changes to the connection list are not reflected until
            // Initialize runs again.
            DalViewModel = dalModel;
            SpreadSheet = GenerateSpreadsheet(dalModel.FreeFormConnections);
        }

        /// <summary>
        /// Generates the spreadsheet.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>SpreadSheetModel.</returns>
        private SpreadSheetModel GenerateSpreadsheet(List<FreeFormConnectionViewModel> list)
        {
            // One selector instance is shared by both columns, as it holds no state.
            var cellTemplateSelector = new ToolItemInfoCellTemplateSelector();
            var columns = new List<SpreadsheetColumnDefinition<FreeFormConnectionViewModel>>
            {
                new SpreadsheetColumnDefinition<FreeFormConnectionViewModel>(x => x.MachineSideToolItem)
                {
                    Header = Resource.RelatedMachineSide,
                    IsVisible = true,
                    CellTemplateSelector = cellTemplateSelector
                },
                new SpreadsheetColumnDefinition<FreeFormConnectionViewModel>(x => x.WorkpieceSideToolItem)
                {
                    Header = Resource.RelatedWorkpieceSide,
                    IsVisible = true,
                    CellTemplateSelector = cellTemplateSelector
                },
            };

            // The creator converts the list into grid rows using the two column definitions.
            var creator = new SpreadsheetFromDalModelCreator<FreeFormConnectionViewModel>(null, columns);
            return creator.CreateSpreadsheetFromListOfKeyValueModels(list);
        }

        /// <summary>
        /// Class ToolItemInfoCellTemplateSelector.
        /// Implements the <see cref="MiviNor.CommonMobile.Presenters.AssemblyView.ICellTemplateSelector" />
        /// </summary>
        /// <seealso cref="MiviNor.CommonMobile.Presenters.AssemblyView.ICellTemplateSelector" />
        private class ToolItemInfoCellTemplateSelector : ICellTemplateSelector
        {
            /// <summary>
            /// Gets a value indicating whether this instance can regenerate on property change.
            /// </summary>
            /// <value><c>true</c> if this instance can regenerate on property change; otherwise, <c>false</c>.</value>
            public bool CanRegenerateOnPropertyChange => false;

            /// <summary>
            /// Gets the cell for.
            /// </summary>
            /// <param name="row">The row.</param>
            /// <param name="model">The model.</param>
            /// <param name="columnValue">The column value.</param>
            /// <returns>CellModelBase.</returns>
            public CellModelBase GetCellFor(SpreadSheetRow row, NotifyObject model, object columnValue)
            {
                // Tool items show catalogue number and image with the dropdown hidden; any other
                // value becomes plain text.
                if (columnValue is ToolItemInfo info)
                {
                    return new FirstCellModel(info.ProductInfo.CatalogNumber, DropDownState.Hidden)
                    {
                        Image = ImagePathProvider.Instance.GetImagePath(info.ImageName, info.Brand)
                    };
                }

                return new StringCellModel(columnValue);
            }
        }
    }
}
