/*
 * Turns one row of a Telerik grid column into a mobile spreadsheet cell model. CreateCell picks
 * the cell by the column's cell template name. Columns without a template read their bound
 * property by reflection, and each known template name maps to a string, image, selection or
 * multi-image cell. The workflow aggregator given at construction is passed on only for
 * availability cells. A column that matches no branch, or leaves the cell unset, gets an empty
 * string cell.
 */
using System;
using System.Collections.Generic;
using MiviNor;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using Telerik.Windows.Controls;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView.ConverterToSpreadSheet
{
/// <summary>
    /// Class TelerikGridToSpreadSheetConverterForToolAdvisor.
    /// </summary>
    public class TelerikGridToSpreadSheetConverterForToolAdvisor
    {
        /// <summary>
        /// The workflow aggregator
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelerikGridToSpreadSheetConverterForToolAdvisor"/> class.
        /// </summary>
        /// <param name="workflowAggregator">The workflow aggregator.</param>
        public TelerikGridToSpreadSheetConverterForToolAdvisor(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        /// <summary>
        /// Creates the cell.
        /// </summary>
        /// <param name="gridViewDataColumn">The grid view data column.</param>
        /// <param name="resultItemViewModel">The result item view model.</param>
        /// <returns>CellModelBase.</returns>
        public CellModelBase CreateCell(GridViewColumn gridViewDataColumn, ResultItemViewModel resultItemViewModel)
        {
            CellModelBase cell = null;

            if (gridViewDataColumn.CellTemplate == null)
            {
                if (gridViewDataColumn.DataMemberBinding != null)
                {
                    // The property named by the binding is read by reflection from the row's
                    // runtime type, so the binding name must match a public property of that type.
                    cell = new StringCellModel(resultItemViewModel.GetType().GetProperty(gridViewDataColumn.DataMemberBinding.Name).GetValue(resultItemViewModel, null));
                }
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "ShowGlobalAvailabilityDataTemplate" || gridViewDataColumn.CellTemplate.TemplateName == "AdvisorShowGlobalAvailabilityDataTemplate")
            {
                cell = AvailabilityCellHelper.GetAvailabilityCell(resultItemViewModel.ShowGlobalAvailability, _workflowAggregator);
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "resultSelectionDataTemplate")
            {
                // Rows that cannot be selected get an empty string cell instead of the selection
                // drop-down, which starts expanded.
                cell = resultItemViewModel.IsSelectable
                    ? (CellModelBase)new MachiningSelectionCellModel(resultItemViewModel, DropDownState.Expanded)
                    : new StringCellModel("");
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "ToolItemStatusDataTemplate")
            {
                // The status cell comes from the shared helper keyed on visibility, and its filter
                // string is set afterwards so the column can be filtered even when no icon is
                // shown.
                var statusCell = CellModelsHelper.GetNewCell(resultItemViewModel.IsStatusVisible);
                statusCell.StringValueForFilter = resultItemViewModel.StatusFilter;
                cell = statusCell;
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "resultImageDataTemplate")
            {
                var isDetailsCommandAvailable = resultItemViewModel.IsDetailsCommandAvailable;
                var imagePath = AsyncProductAsyncImageNameConverterHelper.GetImagePath(resultItemViewModel.ImageName).UriToMobileImagePath();
                // When the details command is unavailable the image path is null, but the tap
                // action is still attached; it runs the details command on a long-running task
                // instead of the caller's thread.
                cell = new ImageCellModel(isDetailsCommandAvailable ? imagePath : null, () => TaskHelper.StartNewLongRunning(() => resultItemViewModel.DetailsToolCommand.Execute(null)), true);
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "resultMyToolsDataTemplate")
            {
                // My-tools cells have no tap action, and the filter string lets the column be
                // filtered even when the icon is hidden.
                cell = new ImageCellModel(resultItemViewModel.IsMyToolsAvailable ? "/Icons/FromDesktop/mytools_small.png" : null, (Action)null, true)
                {
                    StringValueForFilter = resultItemViewModel.MyToolsFilter
                };
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "CustomerPartNumberDataTemplate")
            {
                cell = new StringCellModel(resultItemViewModel.CustomerPartNumber);
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "resultDetailsDataTemplate")
            {
                cell = new ImageCellModel(resultItemViewModel.IsDetailsCommandAvailable ? "/Icons/FromDesktop/details.png" : null, () => TaskHelper.StartNewLongRunning(() => resultItemViewModel.DetailsToolCommand.Execute(null)), true);
            }
            else if (gridViewDataColumn.CellTemplate.TemplateName == "PreferredToolCellTemplate")
            {
                // Preferred-tool cells hold one image per id in the map, with the description as
                // tooltip; a null map gives an empty multi-image cell.
                var imageIdToDescription = resultItemViewModel.PreferredToolInfo.ImageIdToDescription;
                if (imageIdToDescription == null)
                {
                    cell = new MultiImageCellModel(new ImageCellModel[0]);
                }
                else
                {
                    // The image cache service is fetched from the global provider each time this
                    // branch runs.
                    var imageService = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                    var images = new List<ImageCellModel>();
                    foreach (var imageIdDesc in imageIdToDescription)
                    {
                        // An image the lookup cannot find is left out.
                        if (!imageService.TryFindFromLocalOrServer(imageIdDesc.Key, ImageGroup.Unknown, out var uri))
                            continue;
                        images.Add(new ImageCellModel(uri.AbsoluteUri, (Action)null, true) { Tooltip = imageIdDesc.Value });
                    }

                    cell = new MultiImageCellModel(images);
                }
            }

            // Covers a template-less column without a data binding and any unknown template name,
            // so callers always receive a cell.
            if (cell == null)
            {
                cell = new StringCellModel("");
            }

            return cell;
        }
    }
}
