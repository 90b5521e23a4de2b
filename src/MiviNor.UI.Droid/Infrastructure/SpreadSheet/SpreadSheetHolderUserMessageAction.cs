/*
 * Binds a spreadsheet cell that shows a user message, and runs the model's command when its action
 * button is tapped.
 */
using System;
using System.Drawing;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ProductView;
using MvvmCross.WeakSubscription;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    /// <summary>
    /// Shows an optional image, text and action button; each part is hidden when its model value is
    /// empty.
    /// </summary>
    internal class SpreadSheetHolderUserMessageAction : SpreadSheetHolder<UserMessageWithActionCellModel>
    {
        /// <summary>
        /// This is the runtime constructor for wrapping an existing Java peer. It looks up no views
        /// and hooks no click handler.
        /// </summary>
        public SpreadSheetHolderUserMessageAction(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SpreadSheetHolderUserMessageAction(View itemView, IRowEventsCallback parent) : base(itemView, parent)
        {
            // Views are found by Android's built-in ids (icon, text1, button1), so the item layout
            // must use those ids. The button is used without a null check.
            Image = ItemView.FindViewById<ImageViewEx>(Android.Resource.Id.Icon);
            Text = ItemView.FindViewById<TextView>(Android.Resource.Id.Text1);
            Button = ItemView.FindViewById<Button>(Android.Resource.Id.Button1);
            Button.Click += ButtonOnClick;
        }

        private void ButtonOnClick(object sender, EventArgs eventArgs)
        {
            // With no bound model or no command, a tap does nothing. The command always receives
            // null as its parameter.
            Model?.Command?.Execute(null);
        }

        private ImageViewEx Image { get; }

        private TextView Text { get; }

        private Button Button { get; }

        protected override void BindCell(UserMessageWithActionCellModel model)
        {
            var hasImage = !string.IsNullOrEmpty(model.Image);
            ((View)Image.Parent).Visibility = hasImage ? ViewStates.Visible : ViewStates.Gone;

            var hasString = !string.IsNullOrEmpty(model.StringValue);
            Text.Visibility = hasString ? ViewStates.Visible : ViewStates.Gone;
            // Text is only reassigned when it differs, avoiding needless relayout on rebinds.
            if (hasString && Text.Text != model.StringValue)
            {
                Text.Text = model.StringValue;
            }


            Button.Visibility = string.IsNullOrEmpty(model.ActionTitle) ? ViewStates.Gone : ViewStates.Visible;
            // The title is assigned even when it is empty, which clears text left from an earlier
            // bind.
            Button.Text = model.ActionTitle;


            if (hasImage)
            {
                // The image is loaded at the size already set in the layout parameters.
                var size = new Size(Image.LayoutParameters.Width, Image.LayoutParameters.Height);
                ImageHelper.SetUrlDrawable(Image, model.Image, size, false, true);
            }
        }
    }
}
