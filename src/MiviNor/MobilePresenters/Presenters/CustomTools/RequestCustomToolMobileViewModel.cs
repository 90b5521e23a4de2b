using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Presenters.CustomTools
{
    /// <summary>
    /// Mobile model of the custom tool request dialog: the wrapped request and the read-only
    /// spreadsheet of its quote, one row per priced item. When FocusLastField is set, the view puts
    /// the cursor in the last field once the sheet is shown.
    /// </summary>
    public class RequestCustomToolMobileViewModel : ModelBase
    {
        public RequestCustomToolMobileViewModel(RequestCustomToolViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            SpreadSheet = CreateSpreadSheet(dalViewModel);
        }

        public RequestCustomToolViewModel DalViewModel { get; }

        public SpreadSheetModel SpreadSheet { get; }

        public bool FocusLastField { get; set; }

        /// <summary>
        /// Each row names the custom tool and its base tool; its quantity is the total net price over
        /// the unit net price (none without a unit price); prices carry the quote's currency.
        /// </summary>
        private static SpreadSheetModel CreateSpreadSheet(RequestCustomToolViewModel dalViewModel)
        {
            var info = dalViewModel.PriceAvailabilityInfo;
            var tool = string.Format("{0} {1}", dalViewModel.ToolType, dalViewModel.BaseToolOrderNumber);
            var rows = (info.PriceAvailabilityInfos ?? Enumerable.Empty<ICustomToolItemPriceAvailabilityInfo>()).Select(item => new SpreadSheetRow
            {
                Columns = new List<ISpreadSheetCellModel>
                {
                    new StringCellModel(tool),
                    new StringCellModel(item.UnitNetPrice == 0 ? string.Empty : string.Format("{0:0.##}", item.TotalNetPrice / item.UnitNetPrice)),
                    new StringCellModel(string.Format("{0:N2} {1}", item.UnitNetPrice, info.Currency)),
                    new StringCellModel(string.Format("{0:N2} {1}", item.TotalNetPrice, info.Currency)),
                    new StringCellModel(item.AvailableQuantity + "  " + item.AvailableOn?.ToShortDateString())
                }
            }).ToList();
            return new SpreadSheetModel(rows)
            {
                Headers = new List<string> { Resource.CustomTool, Resource.Quantity, Resource.NetPrice, Resource.TotalPrice, Resource.AvailableOn }
            };
        }
    }
}
