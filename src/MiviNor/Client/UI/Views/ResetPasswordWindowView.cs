using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;

// ReSharper disable once CheckNamespace
namespace MiviNor.Client.UI.Views
{
	public class ResetPasswordWindowView : ViewBase<IResetPasswordWindowView, ResetPasswordViewModel>, IResetPasswordWindowView
	{
        #region Constructors

        public ResetPasswordWindowView(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
		{
		}

        #endregion

        #region Methods

        /// <summary>
        /// Opened from the sign-in dialog's tap on the UI thread, as sign-up is, so ShowDialog does not wait there.
        /// </summary>
        protected override bool WaitForWindowClosing => false;

        /// <summary>
        /// Shows the view's ViewModel in the forgot-password popup.
        /// </summary>
        protected override void ShowViewImplementation()
		{
			WorkflowAggregator.ShowForgotPasswordPopup(ViewModel);
		}
		
		#endregion
	}
}
