/*
 * Asks for a quote email address through an input dialog and stores the answer in the view model.
 * ShowDialog blocks on RequestEmailAddress and reports success when the stored email is non-empty.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.Client.UI.Views
{
    public class QuoteEmailView
    {
        #region Fields

        private readonly QuoteEmailViewModel _quoteEmailViewModel;

		#endregion

		#region Properties

		public IInputDialog InputDialog { get; set; }

        #endregion

        #region Constructors

        public QuoteEmailView(QuoteEmailViewModel quoteEmailViewModel)
        {
            _quoteEmailViewModel = quoteEmailViewModel;
        }

        #endregion

        #region Public Methods

        public bool? ShowDialog()
        {
	        // Wait blocks the calling thread until the dialog has finished.
	        RequestEmailAddress(_quoteEmailViewModel).Wait();
	        return !String.IsNullOrEmpty(_quoteEmailViewModel.Email);
        }

		#endregion

		#region Protected Methods

		/// <summary>
		/// The validator writes each candidate into the view model's Email before checking
		/// IsEmailInvalid, so the view model's own rule decides whether the input is valid.
		/// </summary>
		protected virtual async Task RequestEmailAddress(QuoteEmailViewModel quoteEmailViewModel)
		{
			var inputDialogParameters = new InputDialogParameters(quoteEmailViewModel.Title,
			                                                      MiviNor.Common.ClientLocalizableResources.Resource
			                                                                 .PleaseEnterQuoteEmailMessage)
			{
				InitialValue = quoteEmailViewModel.Email,
				AutocompleteValues = () => quoteEmailViewModel.ContactsSource,
				Placeholder = quoteEmailViewModel.QuoteMessage,
				Validator = x =>
				{
					quoteEmailViewModel.Email = x;
					return quoteEmailViewModel.IsEmailInvalid
						       ? InputDialogValidationResult.Invalid(MiviNor.Common.ClientLocalizableResources.Resource
						                                                     .InvalidEmailAddress)
						       : InputDialogValidationResult.Valid;
				}
			};

			var inputEmail = await InputDialog.Show(inputDialogParameters);
			// This overwrites whatever the validator left, so Email always ends up equal to the
			// dialog's result. An empty or null result runs CancelCommand, and any other result
			// runs OkCommand.
			quoteEmailViewModel.Email = inputEmail;
			if (String.IsNullOrEmpty(inputEmail))
			{
				quoteEmailViewModel.CancelCommand.Execute(null);
			}
			else
			{
				quoteEmailViewModel.OkCommand.Execute(null);
			}
		}

	    #endregion
    }
}
