/*
 * Shows message boxes as Android AlertDialogs and turns the user's answer into a task. Each method
 * builds a dialog, completes a TaskCompletionSource from a button or from cancellation, registers
 * that task with WorkflowAggregatorAndroid and returns it for the caller to await. Button sets
 * come from BuildDialogButtons, icons from SetMessageBoxImage, and cancellation reaches .NET code
 * through CancelListener. The button-based ShowMessageBox uses MainActivity.Instance; the other
 * dialogs use MainApplication.Instance.Activity, which BaseActivity.OnPostResume sets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Interface;
using MiviNor.UI.Droid.FinalScreens;
using Object = Java.Lang.Object;
using IDialogInterfaceOnCancelListener = Android.Content.IDialogInterfaceOnCancelListener;
using IDialogInterface = Android.Content.IDialogInterface;
using AlertDialog = Android.App.AlertDialog;
using Uri = Android.Net.Uri;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;
using Android.Text;
using DialogInterface = Android.Content.IDialogInterface;
using MessageBoxResult = MiviNor.CommonMobile.Interfaces.MessageBoxResult;

namespace MiviNor.UI.Droid.Infrastructure
{
    internal class MessageBoxProvider : IMessageBox
    {
        /// <summary>
        /// Links starting with this prefix are treated as store links by LinkButtonOnClick.
        /// </summary>
        private const string MarketPrefix = "market://details?id=";
        /// <summary>
        /// The returned task completes with the pressed button's result. If the dialog is
        /// cancelled, for example with the back key, it completes with Cancel.
        /// </summary>
        public Task<MessageBoxResult> ShowMessageBox(string title, string text, MessageBoxButton dialogButton)
        {
            var closeHandle = new TaskCompletionSource<MessageBoxResult>();
            var builder = new AlertDialog.Builder(MainActivity.Instance)
                .SetTitle(title)
                .SetMessage(text);
            BuildDialogButtons(builder, dialogButton, closeHandle);
            builder.SetOnCancelListener(new CancelListener(d =>
            {
                closeHandle.SetResult(MessageBoxResult.Cancel);
            }));

            var dialog = builder.Create();
            dialog.Window.Attributes.WindowAnimations = Resource.Style.MessageBoxAnimation;
            dialog.Show();

            // The same task is registered with WorkflowAggregatorAndroid before it is returned to
            // the caller.
            Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().AddMessageBoxTask(closeHandle.Task);

            return closeHandle.Task;
        }

        /// <summary>
        /// The caller owns closeHandle, and completing it from elsewhere closes the dialog through
        /// the continuation below. TrySetResult lets OK or cancel arrive after the source is
        /// already completed without throwing.
        /// </summary>
        public Task ShowMessageBox(string title, List<ITextFormat> formattedText, TaskCompletionSource<bool> closeHandle)
        {
            var context = MainApplication.Instance.Activity;
            var view = (TextViewFixingLinks)LayoutInflater.From(context).Inflate(Resource.Layout.MiviNorMessageboxTemplate, null);

            view.SetTextWithClickableHyperLinks(formattedText);

            var builder = new Android.App.AlertDialog.Builder(context)
                .SetTitle(title)
                .SetView(view);
            builder.SetPositiveButton(LocalizableResource.OK, delegate { closeHandle.TrySetResult(true); });
            builder.SetOnCancelListener(new CancelListener(d =>
            {
                closeHandle.TrySetResult(true);
            }));

            var dialog = builder.Create();
            dialog.Window.Attributes.WindowAnimations = Resource.Style.MessageBoxAnimation;
            dialog.Show();

            // Dismisses the dialog once closeHandle completes, whether from OK, cancel or the
            // caller.
            closeHandle.Task.ContinueWith(t => dialog.Dismiss());

            Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().AddMessageBoxTask(closeHandle.Task);

            return closeHandle.Task;
        }

        public Task ShowNotificationWithLink(NotificationWithLinkViewModel viewModel)
        {
            var closeHandle = new TaskCompletionSource<bool>();
            var context = MainApplication.Instance.Activity;
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.MiviNorNotificationTemplate, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = viewModel.Message;
            var linkTextView = view.FindViewById<Button>(Resource.Id.LinkButton);
            linkTextView.Text = viewModel.LinkText;
            // The link button does not complete closeHandle, so the dialog stays open after the
            // link is opened.
            linkTextView.Click += (s, e) =>
            {
                this.LinkButtonOnClick(viewModel.LinkPath);
            };

            var builder = new Android.App.AlertDialog.Builder(context)
                .SetTitle(viewModel.Title)
                .SetView(view);
            builder.SetPositiveButton(LocalizableResource.OK, delegate { closeHandle.TrySetResult(true); });
            builder.SetOnCancelListener(new CancelListener(d =>
            {
                closeHandle.TrySetResult(true);
            }));

            var dialog = builder.Create();
            dialog.Window.Attributes.WindowAnimations = Resource.Style.MessageBoxAnimation;
            dialog.Show();

            Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().AddMessageBoxTask(closeHandle.Task);

            return closeHandle.Task;
        }

        /// <summary>
        /// Uses two sources: closeHandle receives the pressed button, and formResult, which callers
        /// receive, adds the checkbox state once that happens.
        /// </summary>
        public Task<MessageBoxResultExtended> ShowWithCheckbox(string message, string caption, string checkBoxCaption, MessageBoxButton dialogButton, MessageBoxImage dialogImage, bool isCheckBoxChecked)
        {
            var formResult = new TaskCompletionSource<MessageBoxResultExtended>();
            var closeHandle = new TaskCompletionSource<MessageBoxResult>();
            var context = MainApplication.Instance.Activity;
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.MiviNorMessageboxCheckBoxTemplate, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = message;
            var check = view.FindViewById<CheckBox>(Android.Resource.Id.Checkbox);
            check.Text = checkBoxCaption;
            check.Checked = isCheckBoxChecked;
            SetMessageBoxImage(dialogImage, view.FindViewById<ImageView>(Android.Resource.Id.Icon1));

            var builder = new Android.App.AlertDialog.Builder(context)
                .SetTitle(caption)
                .SetView(view);
            this.BuildDialogButtons(builder, dialogButton, closeHandle);
            builder.SetOnCancelListener(new CancelListener(d =>
            {
                closeHandle.TrySetResult(MessageBoxResult.Cancel);
            }));

            // The checkbox is read when the button result arrives, so the value reflects its state
            // at closing, not at creation.
            closeHandle.Task.ContinueWith(t => formResult.TrySetResult(new MessageBoxResultExtended
            {
                Result = t.Result,
                CheckboxChecked = check.Checked
            }));

            var dialog = builder.Create();
            dialog.Window.Attributes.WindowAnimations = Resource.Style.MessageBoxAnimation;
            dialog.Show();

            // formResult, not closeHandle, is registered and returned, so waiting code gets the
            // checkbox state along with the button.
            Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().AddMessageBoxTask(formResult.Task);

            return formResult.Task;
        }

        /// <summary>
        /// For a store link, the package id is taken after the last '=', for example
        /// com.example.app. If that app is installed, it is launched in a new task. Otherwise the
        /// link itself is viewed, and if no activity can handle it, the store's web page for that
        /// id is opened instead.
        /// </summary>
        private void LinkButtonOnClick(string linkPath)
        {
            var activity = MainApplication.Instance.Activity;
            if (linkPath.StartsWith(MarketPrefix, StringComparison.Ordinal))
            {
                var appUrl = linkPath.Substring(linkPath.LastIndexOf('=') + 1);

                var appIntent = activity.PackageManager.GetLaunchIntentForPackage(appUrl);
                if (appIntent != null)
                {
                    appIntent.AddFlags(ActivityFlags.NewTask);
                    activity.StartActivity(appIntent);
                    return;
                }
                else
                {
                    try
                    {
                        activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse(linkPath)));
                    }
                    catch (ActivityNotFoundException)
                    {
                        activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse("http://play.google.com/store/apps/details?id=" + appUrl)));
                    }
                    return;
                }
            }

            // Any other link is opened with ACTION_VIEW as given.
            activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse(linkPath)));
        }

        /// <summary>
        /// Maps each MessageBoxButton value to dialog buttons that complete resultTarget; in
        /// YesNoCancel, No sits on the neutral button. Any other value throws before the dialog is
        /// created, so the calling method throws instead of returning a task.
        /// </summary>
        private void BuildDialogButtons(AlertDialog.Builder builder, MessageBoxButton buttons, TaskCompletionSource<MessageBoxResult> resultTarget)
        {
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    builder.SetPositiveButton(LocalizableResource.OK, (s, e) => resultTarget.TrySetResult(MessageBoxResult.OK));
                    break;
                case MessageBoxButton.OKCancel:
                    builder.SetPositiveButton(LocalizableResource.OK, (s, e) => resultTarget.TrySetResult(MessageBoxResult.OK))
                        .SetNegativeButton(LocalizableResource.Cancel, (s, e) => resultTarget.TrySetResult(MessageBoxResult.Cancel));
                    break;
                case MessageBoxButton.YesNoCancel:
                    builder.SetPositiveButton(LocalizableResource.Yes, (s, e) => resultTarget.TrySetResult(MessageBoxResult.Yes))
                        .SetNeutralButton(LocalizableResource.No, (s, e) => resultTarget.TrySetResult(MessageBoxResult.No))
                        .SetNegativeButton(LocalizableResource.Cancel, (s, e) => resultTarget.TrySetResult(MessageBoxResult.Cancel));
                    break;
                case MessageBoxButton.YesNo:
                    builder.SetPositiveButton(LocalizableResource.Yes, (s, e) => resultTarget.TrySetResult(MessageBoxResult.Yes))
                        .SetNegativeButton(LocalizableResource.No, (s, e) => resultTarget.TrySetResult(MessageBoxResult.No));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(buttons));
            }
        }

        private void SetMessageBoxImage(MessageBoxImage image, ImageView view)
        {
            // None hides the icon; other values show it with the drawable chosen below, and an
            // unlisted value sets resource id 0.
            view.Visibility = image == MessageBoxImage.None ? ViewStates.Gone : ViewStates.Visible;
            switch (image)
            {
                case MessageBoxImage.Error:
                    view.SetImageResource(Resource.Drawable.msgbox8);
                    break;
                case MessageBoxImage.Warning:
                    view.SetImageResource(Resource.Drawable.msgbox3);
                    break;
                case MessageBoxImage.Question:
                    view.SetImageResource(Resource.Drawable.msgbox5);
                    break;
                case MessageBoxImage.Information:
                    view.SetImageResource(Resource.Drawable.msgbox2);
                    break;
                default:
                    view.SetImageResource(0);
                    break;
            }
        }

        /// <summary>
        /// Wraps a delegate as an Android cancel listener; deriving from Java.Lang.Object lets it
        /// be passed to the dialog builder.
        /// </summary>
        private class CancelListener : Object, IDialogInterfaceOnCancelListener
        {
            private readonly Action<IDialogInterface> _action;

            /// <summary>
            /// Constructor used by the runtime for an existing Java handle; _action stays null
            /// there, hence the null-conditional call in OnCancel.
            /// </summary>
            public CancelListener(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            public CancelListener(Action<IDialogInterface> action)
            {
                _action = action;
            }

            public void OnCancel(IDialogInterface dialog)
            {
                _action?.Invoke(dialog);
            }
        }

    }
}
