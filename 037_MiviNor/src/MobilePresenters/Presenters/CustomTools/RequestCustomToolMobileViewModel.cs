using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.CustomTools
{
    /// <summary>
    /// Mobile model of the custom tool request dialog: the wrapped request and the spreadsheet of
    /// its fields. When FocusLastField is set, the view puts the cursor in the last field once the
    /// sheet is shown.
    /// </summary>
    public class RequestCustomToolMobileViewModel : ModelBase
    {
        public RequestCustomToolMobileViewModel(RequestCustomToolViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
        }

        public RequestCustomToolViewModel DalViewModel { get; }

        public SpreadSheetModel SpreadSheet { get; set; }

        public bool FocusLastField { get; set; }
    }
}
