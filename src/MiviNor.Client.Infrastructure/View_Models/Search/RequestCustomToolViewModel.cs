using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    /// <summary>
    /// Dialog requesting a quote for a custom tool, opened with the price and availability the
    /// uploaded configuration returned.
    /// </summary>
    public class RequestCustomToolViewModel : AsyncEnabledViewModel
    {
        private readonly IContext _context;
        private readonly ICustomToolPriceAvailabilityInfo _priceAvailabilityInfo;
        private readonly ICatalogCustomToolRequest _customToolRequest;
        private ICommand _closedCommand;

        public RequestCustomToolViewModel(IContext context, ICustomToolPriceAvailabilityInfo priceAvailabilityInfo, ICatalogCustomToolRequest customToolRequest)
        {
            _context = context;
            _priceAvailabilityInfo = priceAvailabilityInfo;
            _customToolRequest = customToolRequest;
        }

        /// <summary>The price and availability the server answered to the uploaded configuration.</summary>
        public ICustomToolPriceAvailabilityInfo PriceAvailabilityInfo => _priceAvailabilityInfo;

        /// <summary>The custom tool's type and the order number of the catalog tool it starts from.</summary>
        public UserCustomToolType ToolType => _customToolRequest.ToolType;

        public string BaseToolOrderNumber => _customToolRequest.BaseToolOrderNumber;

        /// <summary>The dialog can be closed with Esc or Back.</summary>
        public bool IsCancelOnEsc => true;

        /// <summary>
        /// Run when the dialog has closed, however it was closed, so those waiting on the close
        /// task go on.
        /// </summary>
        public ICommand ClosedCommand => _closedCommand ?? (_closedCommand = new SimpleCommand(o => ClosePopupWindowTaskCompletionSource.TrySetResult(false)));
    }
}
