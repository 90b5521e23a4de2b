/*
 * Opens the quote email, customer search and free-form tool item dialogs and turns each outcome
 * into a return value. Each method builds a view model, wraps it in a view, runs the view through
 * the aggregator's BuildUp and calls ShowDialog. Only a true result produces data; false or null
 * gives null. Customer selection also saves the chosen sales org on a background task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.UI.Views;
using MiviNor.Client.UI.Views.Order;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Data;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.UI.Services
{
	/// <summary>
	/// Exported through MEF, with the aggregator supplied by the importing constructor.
	/// </summary>
	[Export(typeof(IECommerceDialogService))]
	public class ECommerceDialogService : IECommerceDialogService
	{
		#region Dependency Injection & Construction

		private readonly IWorkflowAggregator _workflowAggregator;

		[ImportingConstructor]
		public ECommerceDialogService(IWorkflowAggregator workflowAggregator)
		{
			_workflowAggregator = workflowAggregator;
		}

		#endregion

		#region Helper Functions

		/// <summary>
		/// Returns the same instance it passed to the aggregator, so a view can be built and built
		/// up in one expression.
		/// </summary>
		private T BuildUp<T>(T obj)
		{
			_workflowAggregator.BuildUp(obj);
			return obj;
		}

		#endregion

		#region IECommerceDialogService Members

		public string RequestQuoteEmail(string defaultEmailAddress)
		{
			var viewModel = new QuoteEmailViewModel(defaultEmailAddress);

			var quoteEmailView = BuildUp(new QuoteEmailView(viewModel));
			var result = quoteEmailView.ShowDialog();
			if (result.HasValue && result.Value)
			{
				return viewModel.Email;
			}

			return null;
		}

		public IRecipientInfo SelectCustomer(IContext context, List<Brand> brands,
		                                     IPurchasingAccountInfoExt purchasingAccountInfo)
		{
			var viewModel = new SoltetorSearchViewModel(context, brands, purchasingAccountInfo);

			var searchCustomers = BuildUp(new SearchCustomers(viewModel));
			var result = searchCustomers.ShowDialog();
			if(result.HasValue && result.Value)
			{
				// This update starts before the return but on a background task, so the method
				// does not wait for it. It runs even when no customer was selected.
				UpdatePurchasingAccount(context, viewModel.SelectedSalesOrg, purchasingAccountInfo);

				if(viewModel.SelectedCustomerInfo == null)
				{
					return null;
				}

				return viewModel.SelectedCustomerInfo.CustomerInfo;
			}

			return null;
		}

		public IFreeFormToolItemInfo GetFreeFormToolItemInfo(Brand brand, bool showBrandSelection = true,
		                                                            List<Brand> excludeBrandsFromSelection = null,
		                                                            bool showQuantity = false)
		{
			var freeformItemViewModel = new AddFreeformItemViewModel(brand, showBrandSelection, excludeBrandsFromSelection,
			                                                         showQuantity);

			var freeformItemView = BuildUp(new AddFreeformItemView(freeformItemViewModel));
			var result = freeformItemView.ShowDialog();
			if(result.HasValue && result.Value)
			{
				// MaterialNumber and OtherBrandText are trimmed, and a null OtherBrandText stays
				// null.
				return new FreeFormToolItemInfo
				{
					MaterialNumber = freeformItemViewModel.MaterialNumber.Trim(),
					Brand = freeformItemViewModel.SelectedBrand,
					OtherBrandText = freeformItemViewModel.OtherBrandText?.Trim(),
					Quantity = freeformItemViewModel.Quantity
				};
			}

			return null;
		}

		private void UpdatePurchasingAccount(IContext context, CustomerSearchFieldViewModel salesOrg,
		                                     IPurchasingAccountInfoExt purchasingAccountInfo)
		{
			// The task is not awaited, and any exception inside it, including one from a null
			// sales org, is caught and dropped. An account of neither type keeps its default sales
			// org but is still upserted.
			Task.Factory.StartNew(() =>
			{
				try
				{
					var purchasingAccountNK = purchasingAccountInfo as IRalteViaAccountInfoExt;
					var purchasingAccountWCA = purchasingAccountInfo as IDalnovelCenterAccountInfoExt;
					if(purchasingAccountNK != null)
					{
						purchasingAccountNK.DefaultSalesOrg = salesOrg.Code;
					}
					else if(purchasingAccountWCA != null)
					{
						purchasingAccountWCA.DefaultSalesOrg = salesOrg.Code;
					}

					context.GetUser().UpsertPurchasingAccounts(new List<IPurchasingAccountInfoExt>() {purchasingAccountInfo});
				}
				catch(Exception)
				{
				}
			});
		}

		#endregion
	}
}
