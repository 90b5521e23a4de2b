/*
 * Shows the request-custom-tool form as a spreadsheet, either in a dialog or as an inline view. In
 * dialog mode OnCreateDialog inflates the layout into a FocusRevokingAlertDialog and stores it in
 * DialogView, and OnCreateView then returns null. When the model loads, bindings push busy state,
 * wait message, the cancel flag and the spreadsheet model into the fragment. The SpreadsheetModel
 * setter scrolls to the last row and can focus that row's first cell. Closing works both ways:
 * completing the model's close task cancels the dialog, and dismissing the dialog completes the
 * task.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.CustomTools;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.CustomTools
{
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    internal class RequestCustomToolsFragment : FragmentModelBase<RequestCustomToolMobileViewModel>
    {
        /// <summary>
        /// Runtime constructor that wraps an existing Java instance.
        /// </summary>
        public RequestCustomToolsFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RequestCustomToolsFragment(Task<RequestCustomToolMobileViewModel> model, ModelBase parentModel = null) : base(model, parentModel)
        {
        }

        #region View
        /// <summary>
        /// Lazy cached view lookups, cleared in OnDestroyView.
        /// </summary>
        private SpreadSheetView _spreadSheetLayout;
        public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.SpreadSheetLayout));

        private FrameLayout _progressBar;
        public FrameLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.ProgressBar));

        private TextView _loadingMessage;
        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage));

        #endregion
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            InitBindingContext(Activity.LayoutInflater);

            // The dialog uses the Activity's context wrapped in a fixed theme resource.
            var customDialog = new FocusRevokingAlertDialog(new ContextThemeWrapper(Activity, 16973941));

            InitBindingContext(LayoutInflater.From(Activity));
            var view = AndroidBindingContext.BindingInflate(Resource.Layout.fr_CustomToolsRequest, null);

            customDialog.SetTitle(Common.ClientLocalizableResources.Resource.RequestCustomSolutionCaption);
            customDialog.HideKeyboardOnTouchOutside = true;
            customDialog.SetView(view);
            // WatchOutsideTouch makes the dialog window receive touches that land outside it.
            customDialog.Window.AddFlags(WindowManagerFlags.WatchOutsideTouch);

            DialogView = view;
            return customDialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // In dialog mode the view already lives in the dialog, so returning null keeps the
            // fragment from creating a second copy.
            if (DialogView != null)
                return null; //Create the dialog view
            InitBindingContext(inflater);
            return AndroidBindingContext.BindingInflate(Resource.Layout.fr_CustomToolsRequest, container, false);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Applied only in dialog mode: 600 dp wide, with the height wrapping its content.
            if (ShowsDialog)
                Dialog.Window.SetLayout(ViewHelper.DpToPx(600), ViewGroup.LayoutParams.WrapContent);   //Use our defined width since it is larger than Android will give us
        }

        public override void OnInitialViewSetup()
        {
            SpreadSheetLayout.DefaultRowHeight = ViewHelper.DpToPx(40); //To make sure the label can be smaller than the editables
            SpreadSheetLayout.SetBackgroundResource(Resource.Drawable.bottom_line_background); //The boarder width does not get reported in Android. So we have to move the bottom line to the background an make it unscrollable
            ViewHelper.FixOneDpPadding(SpreadSheetLayout);  //Android numerical field cropping
        }

        protected override void OnModelLoadedOnUiThread(RequestCustomToolMobileViewModel model)
        {
            DataContext = model;
           
            model.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
                                                                    {
                                                                        // Only a live fragment shown as a dialog is
                                                                        // cancelled; in inline mode completing the task does
                                                                        // nothing here.
                                                                        if (IsAlive() && ShowsDialog)
                                                                            Dialog.Cancel();
                                                                    });
            
            var set = this.CreateBindingSet<RequestCustomToolsFragment, RequestCustomToolMobileViewModel>();
            set.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
            set.Bind(LoadingMessage).To(m => m.DalViewModel.WaitMessage);
            // Bind() with no target binds to the fragment itself, feeding its
            // BindingIsCancelEscape and SpreadsheetModel properties.
            set.Bind().For(v => v.BindingIsCancelEscape).To(m => m.DalViewModel.IsCancelOnEsc);
            set.Bind().For(v => v.SpreadsheetModel).To(m => m.SpreadSheet);
            set.Apply();
        }

        public SpreadSheetModel SpreadsheetModel
        {
            get => SpreadSheetLayout.Model;
            set
            {
                SpreadSheetLayout.Model = value;
                // A null model or zero rows only assigns the model.
                if (value?.RowsNumber > 0)
                {
                    // Example: with 5 rows it scrolls to row 4.
                    value.OnScrollToRow(value.RowsNumber - 1); //Scroll to the bottom. Make sure the last column is visible
                    if (DataContext.FocusLastField)
                        SpreadSheetLayout.PostDelayed(() =>
                        {
                            var view = SpreadSheetLayout.FindViewByPosition(value.RowsNumber - 1, 0);
                            view?.RequestFocus();
                            if (view?.FindFocus() is EditText textEdit)
                                textEdit.SetSelection(textEdit.Text.Length);
                        }, 200);
                }
            }
        }

        public bool BindingIsCancelEscape
        {
            get => false;
            set
            {
                // The bound IsCancelOnEsc value decides whether back or outside touches may cancel
                // the dialog.
                Dialog.SetCancelable(value);
            }
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Completing the close task lets code waiting on it continue. If that task already
            // caused the cancel, TrySetResult simply returns false.
            if (ModelTask.IsCompleted)//Mkae sure to close the popup window
                ModelTask.Result.DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
        }

        private void OnDestroyViewSpecific()
        {
        }

        /// <summary>
        /// Drops the cached views so they are looked up again in a new layout.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }
    }
}
