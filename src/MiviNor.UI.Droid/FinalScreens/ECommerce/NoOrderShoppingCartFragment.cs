/*
 * Shows the empty-cart screen by inflating its layout through the binding context and binding it
 * to a view model that already exists. The model is wrapped in a completed task, so the base class
 * never waits on loading. The loaded model becomes the DataContext, and the layout's own bindings
 * do the rest.
 */
#pragma warning disable 1591

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
	using System;
	using System.Threading.Tasks;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using UI.Droid.Infrastructure;
	using MiviNor.CommonMobile.Presenters.ECommerce;
	using MiviNor.MobilePresenters.Models.UiModelsBase;
	using UI.Droid.Extensions;

	internal class NoOrderShoppingCartFragment : FragmentModelBaseTaskbar<NoOrderShoppingCartMobileViewModel>
	{
		
		public NoOrderShoppingCartFragment(IntPtr javaReference, JniHandleOwnership transfer)
		: base(javaReference, transfer)
		{
		}
		
		/// <summary>
		/// Task.FromResult turns the ready model into an already-finished task for the base
		/// constructor, which takes a Task of the model.
		/// </summary>
		public NoOrderShoppingCartFragment(NoOrderShoppingCartMobileViewModel model, ModelBase parentModel = null)
			: base(Task.FromResult(model), parentModel, true)
		{
		}

		/// <summary>
		/// The binding context must be initialised with this inflater before BindingInflate, which
		/// uses it to attach the layout's declared bindings.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
		    this.InitBindingContext(inflater);
			return this.AndroidBindingContext.BindingInflate(Resource.Layout.NoOrderShoppingCartLayout, container, false);
		}

		public override void OnInitialViewSetup()
		{
		}

		protected override void OnModelLoadedOnUiThread(NoOrderShoppingCartMobileViewModel model)
		{
		    this.DataContext = model;
		}
		
		private void OnDestroyViewSpecific()
		{
		}
		
		/// <summary>
		/// The empty hook runs before the base teardown, keeping the same order as the sibling
		/// fragments.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			base.OnDestroyView();
		}
		
	}
}
