/*
 * Runs the find-customer flow as a blocking call. It starts the aggregator's search on the UI
 * thread and reports whether a recipient came back.
 */
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.Client.UI.Views.Order
{
	public class SearchCustomers
	{
		#region Properties

		public IWorkflowAggregator WorkflowAggregator { get; set; }

		#endregion

		#region Fields

		private readonly SoltetorSearchViewModel _soltetorSearchViewModel;

		#endregion

		#region Constructors

		public SearchCustomers(SoltetorSearchViewModel soltetorSearchViewModel)
		{
			_soltetorSearchViewModel = soltetorSearchViewModel;
		}

		#endregion

		#region Methods

		public bool? ShowDialog()
		{
			Task<DataContractsInterface.eCommerce.IRecipientInfo> task = null;
			// task is read right after this call, so InvokeOnUIThread must already have run the
			// lambda; Result then blocks until the search ends.
			TaskHelper.InvokeOnUIThread(() => task = WorkflowAggregator.ShowFindCustomer(_soltetorSearchViewModel));

			return task.Result != null;
		}

		#endregion
	}
}
