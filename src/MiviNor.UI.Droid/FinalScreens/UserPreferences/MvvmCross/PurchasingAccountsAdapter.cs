/*
 * A list adapter for purchasing accounts. Customer account view models get the locked layout and
 * every other item gets the editable one, replacing any template id passed in. Every row is a
 * PurchasingAccountView, which then adjusts its texts and bindings to the view model's type.
 */
using Android.Views;
using MiviNor.Client.Infrastructure.View_Models.User;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences.MvvmCross
{
    internal class PurchasingAccountsAdapter : MvxAdapter
    {
        public PurchasingAccountsAdapter(Android.Content.Context context,
            IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            templateId = dataContext is PELRITOCustomerAccountViewModel ?
                Resource.Layout.accountprefs_pccount_soltetorlocked_mvxlistitem :
                Resource.Layout.accountprefs_pccount_editable_mvxlistitem;
            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            // New rows receive the template chosen in GetBindableView, because the base adapter
            // passes that id through when it creates a row.
            return new PurchasingAccountView(Context,
                BindingContext.LayoutInflaterHolder,
                dataContext,
                parent,
                templateId);
        }
    }
}
