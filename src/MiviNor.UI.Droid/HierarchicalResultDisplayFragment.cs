/*
 * Shows a view model's spreadsheet inside an alert dialog whose OK button runs the model's
 * OkCommand. OnCreateDialog inflates the spreadsheet layout through the binding context and keeps
 * it in DialogView, so OnCreateView returns null. OnInitialViewSetup configures the
 * SpreadSheetView found in FragmentView and stores it. When the model arrives,
 * OnModelLoadedOnUiThread makes it the DataContext and hands its SpreadSheet to that stored view,
 * so setup must already have run.
 */
using System;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Common;
using MiviNor.MobilePresenters.Presenters.Infrastructure;
using Java.Lang;
using Android.Content;
using MiviNor.UI.Droid.Infrastructure;
using Java.Util;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using View = Android.Views.View;

namespace MiviNor.UI.Droid
{
    public class HierarchicalResultDisplayFragment:FragmentModelBase<HierarchicalResultDisplayMobileViewModel>
    {
        private SpreadSheetView _spreadSheetView;

        public HierarchicalResultDisplayFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public HierarchicalResultDisplayFragment(HierarchicalResultDisplayMobileViewModel model, ModelBase parentModel = null) 
            : base(System.Threading.Tasks.Task.FromResult(model), parentModel)
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.D_SpreadSheet, null);
            // The null-conditional skips the command when no model has been assigned yet, for
            // example if OK is pressed before loading finishes.
            builder.SetView(DialogView).SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK, (s, e) => DataContext?.DalViewModel.OkCommand.Execute(null)).SetTitle(MiviNor.Common.ClientLocalizableResources.Resource.OperationResultMessages);
            return builder.Create();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return DialogView != null ? null : base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
            // Looked up in FragmentView, which holds the layout inflated in OnCreateDialog, so the
            // id must exist in D_SpreadSheet.
            var spreadSheemView = FragmentView.FindViewById<SpreadSheetView>(Resource.Id.dialogSpreadsheet);
            spreadSheemView.SetBackgroundResource(Resource.Drawable.dialog_background);
            spreadSheemView.FixOneDpPadding();
            spreadSheemView.StretchColumn = 0;
            spreadSheemView.ShowHeaders = false;
            _spreadSheetView = spreadSheemView;
        }

        protected override void OnModelLoadedOnUiThread(HierarchicalResultDisplayMobileViewModel model)
        {
            DataContext = model;
            // Relies on _spreadSheetView having been stored by OnInitialViewSetup; if it has not,
            // this dereferences null.
            _spreadSheetView.Model = model.SpreadSheet;
        }
    }
}
