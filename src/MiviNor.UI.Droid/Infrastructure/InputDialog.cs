/*
 * Shows a view model's single-text-field prompt as an Android alert dialog and keeps the two in
 * sync through MvvmCross bindings. OnCreateDialog inflates the layout and builds the dialog,
 * OnShow binds the OK and Cancel buttons once they exist, and OnModelLoadedOnUiThread binds the
 * remaining views and fills the autocomplete list. The model's
 * ClosePopupWindowTaskCompletionSource connects the two sides: completing it dismisses the dialog,
 * and a dismissal that happens first completes it with false.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using System.Linq;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MvvmCross.Droid.Support.V4;
using Android.Views;
using Android.Runtime;
using MiviNor.UI.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using ResourceClient = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor._Partials;

namespace MiviNor.UI.Droid.Infrastructure
{
    internal class InputDialog : FragmentModelBase<IPopupWithTextfieldAndErrorModel>,
        IDialogInterfaceOnShowListener
    {
        /// <summary>
        /// Suggestions taken from the model's AutocompleteValues delegate; UpdateContacts merges
        /// them with contact e-mails.
        /// </summary>
        private List<string> _dalAutoCompleteValues;

        /// <summary>
        /// Created only when there are suggestions and contacts permission is granted; stays null
        /// otherwise, and UpdateContacts then shows only the model's values.
        /// </summary>
        private ContactsReader _contactsReader;

        /// <summary>
        /// Constructor that takes a Java handle and ownership, passed straight to the base.
        /// </summary>
        public InputDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The model is already available, so it is wrapped in a completed task for the base, which
        /// expects a task.
        /// </summary>
        public InputDialog(IPopupWithTextfieldAndErrorModel model, ModelBase parentModel = null)
            : base(Task.FromResult(model), parentModel)
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new Android.App.AlertDialog.Builder(Activity);
            InitBindingContext(LayoutInflater.From(Activity));
            var dialogView = AndroidBindingContext.BindingInflate(Resource.Layout.view_popup_input, null);

            // The button handlers are empty because OnShow binds the real commands to the buttons.
            builder.SetView(dialogView)
                .SetTitle(" ")
                .SetPositiveButton(ResourceClient.OK, (o, arg) => { })
                .SetNegativeButton(ResourceClient.Cancel, (o, arg) => { });

            var alertDialog = builder.Create();

            // OnShow is needed because AlertDialog buttons can only be fetched after the dialog is
            // shown.
            alertDialog.SetOnShowListener(this);
            alertDialog.SetOnDismissListener(this);

            // Recording the inflated view here is what makes OnCreateView return null, so the
            // fragment does not inflate the layout a second time.
            DialogView = dialogView;

            return alertDialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // In dialog mode the content already came from OnCreateDialog.
            if (this.DialogView != null)
                return null;

            this.InitBindingContext(inflater);

            return AndroidBindingContext.BindingInflate(Resource.Layout.view_popup_input, container, false);
        }

        public override void OnInitialViewSetup()
        {
            // Pressing the keyboard action key in the text field acts like tapping OK.
            this.Value.EditorAction += this.ValueEditorAction;
        }

        private void ValueEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The same OkButtonEnabled flag that enables the OK button also gates the keyboard
            // shortcut, so the key cannot submit input that the button would reject.
            if (this.DataContext.OkButtonEnabled)
            {
                this.DataContext.OkCommand.Execute(null);
            }
        }

        public void OnShow(IDialogInterface dialog)
        {
            var d = (AlertDialog)dialog;
            var okButton = d.GetButton((int)DialogButtonType.Positive);
            var cancelButton = d.GetButton((int)DialogButtonType.Negative);
            var set = this.CreateBindingSet<InputDialog, IPopupWithTextfieldAndErrorModel>();
            set.Bind(okButton)
                .To(m => m.OkCommand);
            set.Bind(okButton)
                .For(v => v.Enabled)
                .To(m => m.OkButtonEnabled);
            set.Bind(cancelButton)
                .To(m => m.CancelCommand);
            set.Apply();
        }

        /// <summary>
        /// Binds every content view to the model, then builds the autocomplete list. The method is
        /// async void because it awaits the permission prompt, so bindings are applied before that
        /// await returns.
        /// </summary>
        protected override async void OnModelLoadedOnUiThread(IPopupWithTextfieldAndErrorModel model)
        {
            DataContext = model;
            var set = this.CreateBindingSet<InputDialog, IPopupWithTextfieldAndErrorModel>();

            this.Dialog.SetTitle(model.Title);
            set.Bind(Caption).To(m => m.Label);
            set.Bind(Value)
                .For(v => v.Hint)
                .To(m => m.TextFieldPlaceholder);
            set.Bind(Value)
                .For(v => v.Text)
                .To(m => m.TextField);
            set.Bind(ErrorTextView)
                .For(v => v.Text)
                .To(m => m.MobileError);
            // The error line is hidden while MobileError is empty, through the "VisibleIfNotEmpty"
            // converter; the Hint view below follows the same rule.
            set.Bind(ErrorTextView)
                .For(v => v.Visibility)
                .To(m => m.MobileError)
                .WithConversion("VisibleIfNotEmpty", null);
            set.Bind(Hint)
                .For(v => v.Text)
                .To(m => m.Hint);
            set.Bind(Hint)
                .For(v => v.Visibility)
                .To(m => m.Hint)
                .WithConversion("VisibleIfNotEmpty", null);
            set.Bind(ProgressBar)
                .For("Visible")
                .To(m => m.IsBusy);
            set.Bind(LoadingMessage)
                .To(m => m.WaitMessage);

            set.Apply();

            this._dalAutoCompleteValues = DataContext.AutocompleteValues?.Invoke();
            // The null-conditional makes a null delegate or a null list skip autocomplete
            // entirely. The contacts permission is asked for only when there is at least one
            // suggestion.
            if (this._dalAutoCompleteValues?.Count > 0)
            {
                if (await MiviNor.UI.Droid.PermissionManager.AssertContactsPermission(Activity))
                {
                    this._contactsReader = new ContactsReader(Activity);
                    // The adapter is rebuilt whenever the reader reports a change, so contact
                    // e-mails can appear after the dialog is already open.
                    this._contactsReader.PropertyChanged += (s, e) => UpdateContacts();
                }
                // Runs even without permission, so the model's own suggestions are still shown.
                UpdateContacts();
            }

            // Dismisses the dialog on the UI thread once the model completes the task, whatever
            // result it sets.
            DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => { this.Dismiss(); }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void UpdateContacts()
        {
            // Stops the method from touching views or Activity after the fragment is gone; a
            // change event from the contacts reader can arrive late.
            if (!this.IsAlive())
                return;
            var emails = this._dalAutoCompleteValues;
            if (this._contactsReader != null)
            {
                // Union drops duplicates: model values ["a@x","b@x"] and contacts ["b@x","c@x"]
                // give ["a@x","b@x","c@x"].
                emails = this._dalAutoCompleteValues.Union(this._contactsReader.Emails).ToList();
            }
            Value.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, Android.Resource.Id.Text1, emails);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // Any close that the model did not start, such as Cancel handled by the dialog or a
            // back press, reports false to whoever awaits the task. The null check covers a
            // dismissal that happens before the model has loaded.
            if (DataContext != null && !DataContext.ClosePopupWindowTaskCompletionSource.Task.IsCompleted)
            {
                DataContext.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
            }
            base.OnDismiss(dialog);
        }

        private void OnDestroyViewSpecific()
        {
        }

        private TextView _caption;
        public TextView Caption
        {
            // View lookups are cached lazily here and in the properties below. OnDestroyView
            // clears the caches so that a later view is looked up again rather than reusing a
            // destroyed one.
            get { return _caption ?? (_caption = this.FindViewById<TextView>(Resource.Id.popup_input_txt_caption)); }
        }

        private AutoCompleteTextView _value;
        public AutoCompleteTextView Value
        {
            get { return _value ?? (_value = this.FindViewById<AutoCompleteTextView>(Resource.Id.popup_input_txt_value)); }
        }
    
        private TextView _errorTextView;
        public TextView ErrorTextView
        {
            get { return _errorTextView ?? (_errorTextView = this.FindViewById<TextView>(Resource.Id.popup_input_txt_error_textview)); }
        }

        private TextView _hint;
        public TextView Hint
        {
            get { return _hint ?? (_hint = this.FindViewById<TextView>(Resource.Id.popup_input_txt_hint)); }
        }

        private LinearLayout _progressBar;
        public LinearLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.popup_input_progressbar)); }
        }

        private TextView _loadingMessage;
        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loading_textview)); }
        }

        public override void OnDestroyView()
        {
            // Clears the cached views before the base tears down the view.
            this.OnDestroyViewSpecific();

            _caption = null;
            _value = null;
            _errorTextView = null;
            _hint = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }
    }
}
