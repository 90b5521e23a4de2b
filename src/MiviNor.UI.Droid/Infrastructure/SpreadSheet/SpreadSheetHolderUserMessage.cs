/*
 * Binds a user message row containing the message text, a remove button with an optional hint, and
 * accept/decline buttons. Views are looked up and handlers attached once in the constructor, so
 * binding only sets content and visibility. Accept and decline call Model.Accept with true or
 * false. Remove calls Model.Remove, and tapping the message forwards to Row.Click only while the
 * message view is clickable. A change to IsBold refreshes the message typeface.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ProductView;
using  MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels;


namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	internal class SpreadSheetHolderUserMessage : SpreadSheetHolder<UserMessageCellModel>
	{
		public SpreadSheetHolderUserMessage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public SpreadSheetHolderUserMessage(View itemView, IRowEventsCallback parent) : base(itemView, parent)
		{
			MessageView = ItemView.FindViewById<TextView>(Resource.Id.system_message_text);
			// The handler stays attached for the holder's lifetime, so the Clickable check decides
			// each time whether the row click is forwarded.
			MessageView.Click += (s, e) =>
			{
				if (MessageView.Clickable)
					Row.Click();
			};
			RemoveButton = ItemView.FindViewById(Resource.Id.system_message_remove_button);
			RemoveButton.Click += RemoveButtonOnClick;
			RemoveButtonHint = ItemView.FindViewById<TextView>(Resource.Id.system_message_remove_hint);
			AcceptDeclineLayout = ItemView.FindViewById<ViewGroup>(Resource.Id.system_message_accept_decline_button_layout);
			AcceptButton = ItemView.FindViewById<Button>(Resource.Id.system_message_acceptbutton);
			AcceptButton.Click += AcceptButtonOnClick;
			// Button labels come from localized resources and are set once, not on every bind.
			AcceptButton.Text = MiviNor.Common.ClientLocalizableResources.Resource.Accept;
			DeclineButton = ItemView.FindViewById<Button>(Resource.Id.system_message_decline_button);
			DeclineButton.Click += DeclineButtonOnClick;
			DeclineButton.Text = MiviNor.Common.ClientLocalizableResources.Resource.Decline;
			// This adds the property-change handler with += to the base's handler rather than
			// replacing it.
			OnPropertyChangedEventHandler += ModelOnPropertyChanged;
		}

		private void DeclineButtonOnClick(object sender, EventArgs eventArgs)
		{
			Model.Accept(false);
		}

		private void AcceptButtonOnClick(object sender, EventArgs eventArgs)
		{
			Model.Accept(true);
		}

		private void RemoveButtonOnClick(object sender, EventArgs eventArgs)
		{
			Model.Remove();
		}

		public TextView MessageView { get; }
		public View RemoveButton { get; }
		public Button AcceptButton { get; }
		public Button DeclineButton { get; }
		public ViewGroup AcceptDeclineLayout { get; }
		public TextView RemoveButtonHint { get; }

		protected override void BindCell(UserMessageCellModel model)
		{
			// Formatted text, when present, takes precedence over StringValue and is set through
			// ViewHelper with clickable hyperlinks.
			if (model.ListTextToFormat != null)
			{
				ViewHelper.SetTextWithClickableHyperLinks(MessageView, model.ListTextToFormat);
			}
			else
			{
				MessageView.Text = model.StringValue;
			}
			MessageView.SetTypeface(null, (model.IsBold) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
			// The hint is hidden when ButtonHint is null or empty but shares the message's bold
			// setting.
			RemoveButtonHint.Visibility = string.IsNullOrEmpty(model.ButtonHint) ? ViewStates.Gone : ViewStates.Visible;
			RemoveButtonHint.Text = model.ButtonHint;
			RemoveButtonHint.SetTypeface(null, (model.IsBold) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
			RemoveButton.Visibility = (model.ShowRemoveButton) ? ViewStates.Visible : ViewStates.Gone;
			AcceptDeclineLayout.Visibility = (model.ShowAcceptDeclineButtons) ? ViewStates.Visible : ViewStates.Gone;
		}

		private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// nameof yields just "IsBold", so this matches the IsBold property raised by this
			// cell's model. Only the message view is restyled here, not the hint.
			if (e.PropertyName == nameof(StringCellModel.IsBold))
			{
				MessageView.SetTypeface(null, (Model.IsBold) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
			}
		}
	}
}
