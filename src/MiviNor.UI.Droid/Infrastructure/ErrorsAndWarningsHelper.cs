/*
 * Replaces a layout's children with one row per message, each showing its icon, its text and an
 * action button that appears only when the message asks for it.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.UI.Droid.Infrastructure
{
    static class ErrorsAndWarningsHelper
    {
        public static void InflateMessages(IEnumerable<MessageItemViewModel> messages, ViewGroup parentLayout)
        {
            // Null input leaves the layout as it is, while an empty sequence still clears it
            // below.
            if (messages == null || parentLayout == null)
                return;

            parentLayout.RemoveAllViews();
            var inflater = LayoutInflater.FromContext(parentLayout.Context);
            foreach (var message in messages)
            {
                // With attachToRoot set, Inflate returns the parent, so the new row is taken as
                // the last child.
                inflater.Inflate(Resource.Layout.ErrorMessageItem, parentLayout, true);
                var inflatedView = parentLayout.GetChildAt(parentLayout.ChildCount - 1);

                inflatedView.FindViewById<ImageViewEx>(Resource.Id.ItemIcon).SetUrlDrawable(message.Icon);
                inflatedView.FindViewById<TextView>(Resource.Id.ItemMessage).Text = message.Message;
                var action = inflatedView.FindViewById<Button>(Resource.Id.Action);
                action.Visibility = message.ShowAction ? ViewStates.Visible : ViewStates.Gone;
                if (message.ShowAction)
                {
                    action.Text = message.ActionTitle;
                    // The button handler runs the message's command with a null parameter.
                    var closureItem = message;
                    action.Click += (s, e) => { closureItem.ActionCommand.Execute(null); };
                }
            }
        }
    }
}
