/*
 * Shows the sign-in popup by handing the view's SignInViewModel to the workflow aggregator. Unlike
 * the reset-password and send-entity views, it keeps the base class's WaitForWindowClosing
 * setting.
 */
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;

// ReSharper disable once CheckNamespace
namespace MiviNor.Client.UI.Views
{
	public class SignInWindowView : ViewBase<ISignInWindowView, SignInViewModel>, ISignInWindowView
	{
		#region Constructors

		public SignInWindowView(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
		{
		}

		#endregion

		#region Methods

		protected override void ShowViewImplementation()
		{
			WorkflowAggregator.ShowSignInPopup(ViewModel);
		}

		#endregion
	}
}
