/*
 * Static helpers that inflate message views for error and notification models and hand downloaded
 * files to other apps. Each view builder inflates a layout, fills its text views from the model
 * and returns the view, attached to root only when asked. The file helpers expose the file through
 * a FileProvider URI and start a chooser. On failure they log the exception and show a short error
 * toast.
 */
using System;
using Android.App;
using Android.Content;
using Android.Text.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.IO;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile;
using static MiviNor.CommonMobile.Logger;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.Infrastructure
{
	public class ApplicationHelper
	{
		public static View CreateExceptionMessageView(ExceptionMessageViewModel model, LayoutInflater inflater, ViewGroup root, bool attachToRoot)
		{
			var res = inflater.Inflate(Resource.Layout.view_message_exception, root, attachToRoot);
			var text = res.FindViewById<TextView>(Resource.Id.tv_ErrorMessage);
			text.Text = ClientLocalizableResources.Resource.ErrorRetrievingData;

			// The headline is always the generic retrieval error. The details line is filled only
			// when the model's message differs from it, so the same text never shows twice.
			var msg = model.Message;

			if(msg != ClientLocalizableResources.Resource.ErrorRetrievingData)
			{
				res.FindViewById<TextView>(Resource.Id.tv_ErrorDetails).Text = msg;
			}
			res.FindViewById(Resource.Id.view_SupportEmailArrow).Visibility = ViewStates.Gone;

			return res;
		}

		public static View CreateNotificationMessageView(NotificationMessageViewModel model, LayoutInflater inflater, ViewGroup root, bool attachToRoot)
		{
			var res = inflater.Inflate(Resource.Layout.view_notification_message, root, attachToRoot);

			res.FindViewById<TextView>(Resource.Id.tv_NotificationMessage).Text = model.Message;

			// The support line starts with the email. It adds ' or <website>' when the website
			// action is on, then a blank line and the live chat text and URL when chat is
			// available. With no email and both options off it stays null, and the line is hidden.
			var msg = model.SupportEmailAddress;
			if(model.ShowWebsiteAction)
				msg += $" {ClientLocalizableResources.Resource.Or} {model.SupportWebsite}";
			if(model.IsLiveChatAvailable)
				msg += $"{System.Environment.NewLine}{System.Environment.NewLine}{model.LiveChatText} {model.LiveChatUrl}";

			var supportEmailText = res.FindViewById<TextView>(Resource.Id.tv_SupportEmail);
			if(string.IsNullOrEmpty(msg))
			{
				supportEmailText.Visibility = ViewStates.Gone;
				return res;
			}
			supportEmailText.Text = msg;
			// Turns the email, web addresses and phone numbers in the text into clickable links.
			Linkify.AddLinks(supportEmailText, MatchOptions.All);

			return res;
		}

		public static View CreateNotificationScreenView(NotificationScreenViewModel model, LayoutInflater inflater, ViewGroup root, bool attachToRoot)
		{
			var res = inflater.Inflate(Resource.Layout.view_screen_notification_message, root, attachToRoot);
			res.FindViewById<TextView>(Resource.Id.tv_NotificationMessage).Text = model.NotificationViewModel.Message;
			return res;
		}

		public static void OpenDownloadedFile(Activity context, string filePath)
		{
			MimeTypeMap myMime = MimeTypeMap.Singleton;
			Intent newIntent = new Intent(Intent.ActionView);

			// For 'report.PDF' GetExtension gives '.PDF'. The dot is stripped and the rest
			// lowercased to 'pdf' for the MIME lookup.
			var extension = global::System.IO.Path.GetExtension(filePath) ?? string.Empty;
			if (!string.IsNullOrEmpty(extension) && extension[0] == '.')
				extension = extension.Substring(1, extension.Length - 1);

			var mimeType = myMime.GetMimeTypeFromExtension(extension.ToLowerInvariant());
			// An unknown or missing extension falls back to a generic binary type.
			if(string.IsNullOrEmpty(mimeType))
				mimeType = "application/octet-stream";

			var newFile = new File(filePath);
			// The authority must match the FileProvider declared for the app; the read grant lets
			// the receiving app open the URI.
			newIntent.SetDataAndType(Android.Support.V4.Content.FileProvider.GetUriForFile(context, context.PackageName + ".FileProvider", newFile), mimeType);
			newIntent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.NewTask);
			try
			{
				context.StartActivity(Intent.CreateChooser(newIntent, ClientLocalizableResources.Resource.Open));
			}
			catch(Exception ex)
			{
				Bootstrapper.WriteTraceHandler?.Invoke(ex);
				Log.Error(ex.ToString());
				Toast.MakeText(context, ClientLocalizableResources.Resource.Error, ToastLength.Short).Show();
			}
		}

		public static void ShareDownloadedFile(Activity context, string filePath)
		{
			var newIntent = new Intent(Intent.ActionSend);
			var newFile = new File(filePath);
			newIntent.PutExtra(Intent.ExtraStream, Android.Support.V4.Content.FileProvider.GetUriForFile(context, context.PackageName + ".FileProvider", newFile));
			newIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
			// The type is always text/plain, whatever the file holds.
			newIntent.SetType("text/plain");

			try
			{
				context.StartActivity(Intent.CreateChooser(newIntent, ClientLocalizableResources.Resource.Send));
			}
			catch(Exception ex)
			{
				Bootstrapper.WriteTraceHandler?.Invoke(ex);
				Log.Error(ex.ToString());
				Toast.MakeText(context, ClientLocalizableResources.Resource.Error, ToastLength.Short).Show();
			}
		}
	}
}
