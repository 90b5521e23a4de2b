/*
 * Default IProductViewUnitsChanger. On a background task it saves the chosen units as the user's
 * base unit, then asks the workflow aggregator to show the product view again for the stored item.
 * The task yields null instead of a spreadsheet model, and Model.SetUnits turns that null into an
 * empty spreadsheet.
 */
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.WritableModels;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class ProductViewUnitsChangerDefault : IProductViewUnitsChanger
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly ISession _session;
        /// <summary>
        /// The item whose product view is shown again after every units change.
        /// </summary>
        private readonly ITreeItemsLeafSourceInfo _item;

        public ProductViewUnitsChangerDefault(IWorkflowAggregator workflowAggregator, ISession session, ITreeItemsLeafSourceInfo item)
        {
            _workflowAggregator = workflowAggregator;
            _session = session;
            _item = item;
        }

        public Task<SpreadSheetModel> ChangeUnits(Units units)
        {
            return Task.Factory.StartNew<SpreadSheetModel>(() =>
            {
                _session.UpdateUserPreferences(_session.Info.User, new UserPreferencesWritable { BaseUnit = units });
                // The stored item is cast to the concrete TreeItemsLeafSourceInfo type. Any other
                // ITreeItemsLeafSourceInfo implementation makes the returned task fault.
                _workflowAggregator.ShowProductView((TreeItemsLeafSourceInfo)_item);
                return null;
            });

        }
    }
}
