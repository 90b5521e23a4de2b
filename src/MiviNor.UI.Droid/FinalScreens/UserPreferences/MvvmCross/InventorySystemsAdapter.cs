/*
 * A list adapter that picks each row's layout and row-view class from the runtime type of the
 * item's view model. GetBindableView replaces whatever template id it receives with one of three
 * layouts, and the base adapter uses that id when it creates or reuses a row. CreateBindableView
 * builds a ToolBossInventoryItemView for ToolBoss items. All other items get a plain
 * MvxListItemView with the chosen layout.
 */
using Android.Content;
using Android.Views;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Client.Infrastructure.View_Models.User;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences.MvvmCross
{
    internal class InventorySystemsAdapter : MvxAdapter
    {
        public InventorySystemsAdapter(Context context)
            : base(context)
        {
        }

        public InventorySystemsAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Overrides templateId per view model type. Anything that is not ToolBoss or MiviNorDb
        /// falls back to the generic layout.
        /// </summary>
        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // The incoming templateId is always overwritten, so any template id the adapter was
            // configured with has no effect here.
            switch (dataContext)
            {
                case ToolBossViewModel _:
                    templateId = Resource.Layout.mvxlistitem_inventorysystemtoolboss;
                    break;
                case MiviNorDbInventoryViewModel _:
                    templateId = Resource.Layout.mvxlistitem_inventorysystemmc;
                    break;
                default:
                    templateId = Resource.Layout.mvxlistitem_inventorysystem;
                    break;
            }
            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            if (dataContext is ToolBossViewModel)
                return new ToolBossInventoryItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent);

            return new MvxListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }
    }
}
