/*
 * Serves as the base for the material tab views: a LinearLayout that owns an MvvmCross binding
 * context and holds a tab view model. SetModel stores the model and then calls OnModelLoaded, so
 * subclasses read Model there to build their content. DataContext is routed through the binding
 * context and is separate from Model, which SetModel does not pass on.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;
using Resource = MiviNor.UI.Droid.Resource;
namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
	public abstract class MaterialsTabLayoutBase : LinearLayout, IMvxBindingContextOwner
	{
		private IMvxBindingContext _bindingContext;

		protected MaterialsTabLayoutBase(Context context)
			: base(context)
		{
		}

		protected MaterialsTabLayoutBase(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

        protected abstract void OnModelLoaded();

		public WorkpieceMaterialOptionsTabViewModel Model { get; set; }

        public void SetModel(WorkpieceMaterialOptionsTabViewModel model)
        {
            Model = model;
            OnModelLoaded();
        }

        protected WorkpieceMaterialOptionsTabViewModel DataContext
		{
			// Returns null when the binding context holds something other than a tab view model.
			get { return ((IMvxDataConsumer)BindingContext).DataContext as WorkpieceMaterialOptionsTabViewModel; }
			set { ((IMvxDataConsumer)BindingContext).DataContext = value; }
		}

		public IMvxBindingContext BindingContext
		{
			get
			{
				// The context is created on first access, using an inflater from this view's
				// Context; an assigned context replaces it.
				if (_bindingContext == null)
				{
					_bindingContext = new MvxAndroidBindingContext(Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Context)));
				}
				return _bindingContext;
			}
			set { _bindingContext = value; }
		}

		/// <summary>
		/// This cast succeeds only while BindingContext holds an MvxAndroidBindingContext, either
		/// the default one or an assigned one of that type.
		/// </summary>
		protected MvxAndroidBindingContext AndroidBindingContext => (MvxAndroidBindingContext)BindingContext;
	}
}
