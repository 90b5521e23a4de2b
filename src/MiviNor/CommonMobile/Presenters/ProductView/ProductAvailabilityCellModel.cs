/*
 * A grid cell with empty text that holds global availability parameters. When clicked, it asks the
 * workflow aggregator to show the availability popup for those parameters.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using Telerik.Windows.Controls;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class ProductAvailabilityCellModel : StringCellModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        private readonly ShowGlobalAvailabilityViewModel _globalAvailabilityParameters;

        /// <summary>
        /// The cell text is fixed to an empty string. Both dependencies are stored as given and
        /// used only by Click.
        /// </summary>
        public ProductAvailabilityCellModel(IWorkflowAggregator workflowAggregator, ShowGlobalAvailabilityViewModel globalAvailabilityParameters) : base(String.Empty)
        {
            _workflowAggregator = workflowAggregator;
            _globalAvailabilityParameters = globalAvailabilityParameters;
        }

        public ShowGlobalAvailabilityViewModel GlobalAvailabilityParameters
        {
            get { return _globalAvailabilityParameters; }
        }

        public void Click()
        {
            _workflowAggregator.ShowAvailabilityPopup(GlobalAvailabilityParameters);
        }
    }
}
