/*
 * Builds the spreadsheet cell for a global availability column. With no view model, or when the
 * availability button is hidden, it returns an empty multi-image cell that keeps only the filter
 * text. Otherwise it returns two images: the availability icon, whose tap opens the popup through
 * the aggregator, and a preferred-status star, with a filter string.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView.ConverterToSpreadSheet
{
    static class AvailabilityCellHelper
    {
        public static MultiImageCellModel GetAvailabilityCell(ShowGlobalAvailabilityViewModel viewModel, IWorkflowAggregator aggregator)
        {
            if (viewModel == null || !viewModel.ShowAvailabilityButton)
            {
                // A null view model gives a null filter value through the null-conditional access.
                return new MultiImageCellModel(new ImageCellModel[0])
                {
                    StringValueForFilter = viewModel?.FilterValueText
                };
            }

            string filterText = viewModel?.FilterValueText;
            if (string.IsNullOrEmpty(filterText))
            {
                // An empty filter value is replaced by the first-choice or no-first-choice text,
                // so the column still has a value to filter on.
                filterText = viewModel.ShowPreferredStatusIcon
                    ? Resource.FirstChoiceFilterText
                    : Resource.NoFirstChoiceFilterText;
            }

            return new MultiImageCellModel(new[]
            {
                new ImageCellModel("/Icons/FromDesktop/availability.png",
                    () => aggregator.ShowAvailabilityPopup(viewModel), true)
                {
                   Tooltip = viewModel.ToolTip
                },
                new ImageCellModel(viewModel.ShowPreferredStatusIcon ? "/Icons/FromDesktop/preferredtoolstar_hq.png" : "", (Action)null, viewModel.ShowPreferredStatusIcon)
                {
                    Tooltip = viewModel.PreferredStatusToolTip,
                }
            })
            {
                StringValueForFilter = filterText
            };
        }
    }
}
