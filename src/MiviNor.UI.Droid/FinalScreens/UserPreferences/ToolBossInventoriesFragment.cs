/*
 * Shows the inventories layout as an alert dialog that lists ToolBoss inventories for
 * confirmation. OnCreateDialog inflates the layout through the main activity's inflater and sets
 * DialogView, so the base OnCreateView skips its own inflation. OnShow binds OK to ConfirmCommand.
 * On model load the list items, busy flag and wait message are bound, and completing the model's
 * close source dismisses the dialog. Dismissing the dialog in any other way completes that source
 * with false.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;


namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    using Android.App;
    using Android.Widget;

    internal class ToolBossInventoriesFragment : InventoriesFragmentBase<ToolBossInventoriesViewModel>, IDialogInterfaceOnShowListener
    {
        public ToolBossInventoriesFragment(Task<ToolBossInventoriesViewModel> model) :
            base(model)
        { }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            MainActivity mainWindow = MainActivity.Instance;
            // Uses MainActivity.Instance, not the fragment's Activity, for both the builder and
            // the inflater.
            AlertDialog.Builder builder = new AlertDialog.Builder(mainWindow);
            LayoutInflater inflater = mainWindow.LayoutInflater;
            // The binding context is prepared before inflation, as the base OnCreateView also
            // does.
            InitBindingContext(inflater);
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferences_Inventories, null);
            builder
                .SetView(DialogView)
                .SetTitle(Common.ClientLocalizableResources.Resource.SyncFromToolBoss)
                .SetPositiveButton(Common.ClientLocalizableResources.Resource.OK, (o, e) => { })
                .SetNegativeButton(Common.ClientLocalizableResources.Resource.Cancel, (o, e) => { });

            Dialog dialog = builder.Create();
            dialog.SetOnShowListener(this);
            return dialog;
        }

        public override void OnInitialViewSetup()
        {
            base.OnInitialViewSetup();

            // Fixes the list height at 300 dp, converted to pixels, and shows the description with
            // the sync message under the base setup.
            ListView.LayoutParameters.Height = ViewHelper.DpToPx(300);
            Description.Visibility = ViewStates.Visible;
            Description.Text = Common.ClientLocalizableResources.Resource.SyncFromToolBossMessage;
        }

        public void OnShow(IDialogInterface dialog)
        {
            Button ok = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
            var bindingSet = this.CreateBindingSet<ToolBossInventoriesFragment, ToolBossInventoriesViewModel>();
            // Only OK is bound; Cancel keeps its empty handler.
            bindingSet.Bind(ok).To(m => m.ConfirmCommand);
            bindingSet.Apply();
        }

        public override void OnResume()
        {
            base.OnResume();

            if (ShowsDialog)
            {
                // Only when the fragment is shown as a dialog, the window is sized to 600 dp wide,
                // with its height fitted to the content.
                this.Dialog.Window.SetLayout(ViewHelper.DpToPx(600), ViewGroup.LayoutParams.WrapContent);
            }
        }

        protected override void OnModelLoadedOnUiThread(ToolBossInventoriesViewModel model)
        {
            // DataContext is set before the binding set is applied, so the bindings have a source.
            DataContext = model;
            // The add area from the shared layout is not used here, so it is removed from layout.
            AddLayout.Visibility = ViewStates.Gone;

            var bindingSet = this.CreateBindingSet<ToolBossInventoriesFragment, ToolBossInventoriesViewModel>();
            bindingSet.Bind(ListView).For(v => v.ItemsSource).To(m => m.ToolBossInventories);

            bindingSet.Bind().For(v => v.BindingIsBusy).To(m => m.IsBusy);
            bindingSet.Bind(LoadingMessage).To(m => m.WaitMessage);

            bindingSet.Apply();

            DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                // The check makes a completion that arrives after the dialog has closed do
                // nothing.
                if (Dialog != null && Dialog.IsShowing)
                    Dialog.Dismiss();
            });

            // The base call comes last; it makes RootLayout visible only after the bindings are in
            // place.
            base.OnModelLoadedOnUiThread(model);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Completing the close source with false informs anyone waiting on it that the dialog
            // closed. TrySetResult does nothing if the model has already completed it, and the
            // null check covers a dismissal before the model has loaded.
            DataContext?.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
        }
    }
}
