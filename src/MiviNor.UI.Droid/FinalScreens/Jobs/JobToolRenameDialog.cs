/*
 * Asks the user for a new tool assembly name in an alert dialog with a message and a text field,
 * and returns the text asynchronously. After the user's first edit, OK stays enabled only while
 * the field holds non-whitespace text. The keyboard's Done action presses OK when it is enabled.
 * The result comes from an unstarted task that the dismiss handler starts, so the caller resumes
 * after any dismissal, with null unless OK was pressed.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MiviNor.Common;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.UI.Droid.Infrastructure;

using static MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob.IRenameDialog;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
	public class JobToolRenameDialog : IRenameDialog
	{
        /// <summary>
        /// Shared with the text and editor handlers, which read its positive button; on dismissal
        /// it is passed to DisposeObject.
        /// </summary>
        private AlertDialog _dialog;

        public async Task<string> RequestNewNameFromTheUser(string caption, string messageBoxText, string currentToolAssemblyName)
		{
			var context = MainApplication.Instance.Activity;

			var builder = new AlertDialog.Builder(context);
			var inflater = context.LayoutInflater;
			var view = inflater.Inflate(Resource.Layout.DialogTextEdit, null);

			var tv = view.FindViewById<TextView>(Resource.Id.captionText);
			tv.Text = messageBoxText;

			var editText = (TextView)view.FindViewById<EditText>(Resource.Id.editText);
			// A null current name starts the field empty.
			editText.Append(currentToolAssemblyName ?? string.Empty);
            // This handler is attached after the initial Append, so OK starts enabled and is first
            // re-checked on the user's first edit.
            editText.TextChanged += EditTextOnTextChanged;
            editText.EditorAction += EditTextOnEditorAction;

            builder.SetView(view).SetTitle(caption);

			string newToolName = null;

			// Created but not started: it reads newToolName only when DismissEvent starts it,
			// after a button handler has set the value.
			var task = new Task<string>(()=> newToolName);
			// Cancel forces a null result; a dismissal without any button also leaves it null.
			builder.SetNegativeButton(Resource.Cancel, delegate{ newToolName = null; });
            builder.SetPositiveButton(Resource.OK, delegate
                                                   {
													   if (view != null)
														   newToolName = (view.FindViewById<EditText>(Resource.Id.editText)).Text;
                                                   });

            _dialog = builder.Create();

            FragmentHelper.DisposeObject(ref builder);
            _dialog.DismissEvent += (sender, args) =>
			                        {
										task.Start();

				                        FragmentHelper.DisposeObject(ref _dialog);
                                        FragmentHelper.DisposeObject(ref view);
			                        };

			await Task.Delay(100);

			_dialog.Show();
			
			// Suspends until dismissal starts the task; after that, Result below is already
			// available.
			await task;

			return task.Result;
		}

        private void EditTextOnEditorAction(object sender, TextView.EditorActionEventArgs editorActionEventArgs)
        {
            var okButton = _dialog.GetButton((int) DialogButtonType.Positive);
            // Pressing Done submits only when OK is enabled, so the keyboard obeys the same
            // non-empty rule as the button.
            if (editorActionEventArgs.ActionId == Android.Views.InputMethods.ImeAction.Done && //user finishes enter by Done key
                okButton.Enabled)
            {
                okButton.PerformClick();
            }
        }

        private void EditTextOnTextChanged(object sender, Android.Text.TextChangedEventArgs textChangedEventArgs)
        {
            // Whitespace-only input counts as empty and disables OK.
            var stringEntered = !string.IsNullOrWhiteSpace(((EditText) sender).Text);
            _dialog.GetButton((int) DialogButtonType.Positive).Enabled = stringEntered;
        }
    }
}
