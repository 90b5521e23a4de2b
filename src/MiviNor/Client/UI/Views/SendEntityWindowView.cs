/*
 * Shows the send-to popup for an entity by wrapping the view's SendEntityViewModel in a
 * SendJobToMobileViewModel and passing it to the workflow aggregator.
 */
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;

namespace MiviNor.Client.UI.Views
{
	public class SendEntityWindowView : ViewBase<ISendEntityView, SendEntityViewModel>, ISendEntityView
	{
		#region Constructors

		public SendEntityWindowView(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Set to false, as in the reset-password view; the base class decides what this flag
		/// changes.
		/// </summary>
		protected override bool WaitForWindowClosing
		{
			get { return false; }
		}

		#endregion

		#region Methods

		protected override void ShowViewImplementation()
		{
			var viewModel = new SendJobToMobileViewModel(WorkflowAggregator, ViewModel);
			WorkflowAggregator.ShowJobSendToPopup(viewModel);
		}

		#endregion
	}
}
