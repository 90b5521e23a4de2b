/*
 * An editable first-column spreadsheet cell that writes text typed by the user back into its
 * EditableFirstCellModel. The base holder's text view is used as an EditText. A save happens when
 * focus leaves and has not come back within 200 ms, or when the keyboard sends Done or an Enter
 * key-down, which also hides the soft keyboard. Binding clears focus first and assigns text only
 * when it differs from what is shown.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using  MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels;
using Color = System.Drawing.Color;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	 internal class SpreadSheetCellFirstEditable : SpreadSheetHolderFirst<EditableFirstCellModel>
	 {
		 public SpreadSheetCellFirstEditable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		 {
				}

		 public SpreadSheetCellFirstEditable(View itemView, IRowEventsCallback parent) : base(itemView, parent)
		 {
			 // The cast requires the inflated layout's text view to be an EditText; any other view
			 // type throws InvalidCastException here.
			 EditText = (EditText) TextView;
			 EditText.FocusChange += EditTextOnFocusChange;
			 EditText.EditorAction += EditTextOnEditorAction;
		 }

		 public EditText EditText { get; }

		 protected override void BindText(EditableFirstCellModel model)
		 {
			 // Clearing focus starts the delayed focus-loss path, so pending edits are considered
			 // before the cell shows new text.
			 EditText.ClearFocus();
			 // Skipping an identical assignment avoids resetting the EditText's content and cursor
			 // for nothing.
			 if (TextView.Text != model.Text) TextView.Text = model.Text;
		 }

		 private void EditTextOnFocusChange(object sender, View.FocusChangeEventArgs e)
		 {
			 if (e.HasFocus) return;
			 // The model is captured at the moment of focus loss. The delayed check then saves
			 // only if the holder is still bound to that same model.
			 var model = Model;
			 // The 200 ms delay absorbs brief focus loss. If the view is focused again by then,
			 // nothing is saved.
			 EditText.PostDelayed(() => {
				 if (!EditText.IsFocused)
				 {
					 if (Equals(model, Model))
					 {
						 Save();
					 }
					 else
					 {
						 Log.Debug("  SSFirstCellEditable: focus loss, Model has changed, not saving");
					 }
				 }
				 else
				 {
					 Log.Debug("  SSFirstCellEditable: focus restored");
				 }
			 }, 200);
		 }

		 private void EditTextOnEditorAction(object sender, TextView.EditorActionEventArgs e)
		 {
			 // Done comes from the soft keyboard with a null Event. A hardware Enter sends down
			 // and up events, and matching only Down saves once per press.
			 if (e.ActionId == ImeAction.Done || (e.Event != null && e.Event.Action == KeyEventActions.Down && e.Event.KeyCode == Keycode.Enter))
			 {
				 Save();
				 ((InputMethodManager) EditText.Context.GetSystemService(Context.InputMethodService))
					 .HideSoftInputFromWindow(EditText.WindowToken, 0);
			 }
		 }

		 private void Save()
		 {
			 // Writing only on a real difference keeps the model's Text setter from running for
			 // unchanged text.
			 if (Model.Text != TextView.Text) Model.Text = TextView.Text;
		 }
	 }
}
