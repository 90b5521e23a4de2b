/*
 * Shows one tool assembly's details as an alert dialog. The constructor waits for the view model
 * task. OnCreateDialog inflates the layout into DialogView and builds the dialog with the model's
 * caption and an OK button that runs OkCommand. OnInitialViewSetup fills the labels and the
 * creator values, and OnModelLoadedOnUiThread binds the notes text. OnDestroyViewSpecific is
 * called from the designer part's OnDestroyView before the cached views are cleared; it disposes
 * the dialog and resets DialogView.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MiviNor.Client.Infrastructure.Assemblies;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.MyTools
{
    internal partial class MyToolDetailFragment : FragmentModelBase<ToolAssemblyDetailViewModel>
    {
        private readonly ToolAssemblyDetailViewModel _viewModel;
        private Context _context;
        private AlertDialog _dialog;

        protected MyToolDetailFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public MyToolDetailFragment(Task<ToolAssemblyDetailViewModel> viewModel) : base(viewModel, null)
        {
            // Result blocks the calling thread until the task finishes, so the view model can be
            // used synchronously by OnCreateDialog and OnInitialViewSetup. A faulted task throws
            // here.
            _viewModel = viewModel.Result;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // If OnCreateDialog has already inflated DialogView, null is returned so the layout is
            // not inflated a second time. Otherwise the layout is inflated without attaching it to
            // container.
            return DialogView == null
                       ? inflater.Inflate(Resource.Layout.Tool_Details_Dialog, container, false)
                       : null;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // ContextThemeWrapper applies the theme resource id passed as the second argument on
            // top of the Activity context, and the builder uses this wrapped context.
            _context = new ContextThemeWrapper(Activity, 16973941);

            var dialogBuilder = new AlertDialog.Builder(_context);

            // Init binding
            InitBindingContext(Activity.LayoutInflater);

            var dialogView = Activity.LayoutInflater.Inflate(Resource.Layout.Tool_Details_Dialog, null);

            // Because DialogView is now set, OnCreateView returns null instead of inflating the
            // same layout again.
            DialogView = dialogView;

            // The OK button runs OkCommand with a null parameter. The null check on _viewModel
            // covers an instance made through the JNI constructor, which leaves the field
            // unassigned.
            dialogBuilder.SetView(dialogView).SetTitle(_viewModel.DetailCaption).SetPositiveButton(LocalizableResource.OK, (o, arg) => _viewModel?.OkCommand.Execute(null));

            _dialog = dialogBuilder.Create();
            return _dialog;
        }

        private void OnDestroyViewSpecific()
        {
            _dialog?.Dispose();

            // Clearing DialogView lets a later OnCreateView inflate the layout again.
            DialogView = null;
        }

        public override void OnInitialViewSetup()
        {
            // Each label gets its localized caption plus " :". The two values are copied from the
            // view model once rather than bound, so later changes to CreatedBy or LastModifiedBy
            // are not shown.
            CreatedByLabel.Text = LocalizableResource.CreatedBy + " :";
            LastModifiedByLabel.Text = LocalizableResource.LastModifiedBy + " :";
            NotesLabel.Text = LocalizableResource.Notes + " :";

            CreatedByValue.Text = _viewModel.CreatedBy;
            LastModifiedByValue.Text = _viewModel.LastModifiedBy;
        }

        protected override void OnModelLoadedOnUiThread(ToolAssemblyDetailViewModel model)
        {
            // DataContext must be set before the binding set is created and applied, so that the
            // bindings resolve against this model.
            DataContext = model;

            var bindingSet = this.CreateBindingSet<MyToolDetailFragment, ToolAssemblyDetailViewModel>();

#pragma warning disable CS0618 // Type or member is obsolete
            bindingSet.Bind(NotesValue).For(x => x.Text).To(m => m.Description);
#pragma warning restore CS0618 // Type or member is obsolete

            // The selection is moved after Apply because only then does NotesValue hold the bound
            // Description. For a 12-character description the cursor lands at index 12.
            bindingSet.Apply(); // Apply the bindings

            // Part notes: Move cursor to the end of text
            NotesValue.SetSelection(NotesValue.Text.Length);
        }
    }
}
