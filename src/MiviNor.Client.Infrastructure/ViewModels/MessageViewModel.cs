/*
 * Builds information or exception text and sends it to the exported message box service with an OK
 * button and the matching icon. All three public methods go through Show, and differ only in the
 * wait flag, the text, the caption and the icon. Without the dispatcher the box is shown on the
 * calling thread and the wait flag has no effect.
 */
using System;
using System.Windows;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Shows information and exception messages in the message box. With useDispatcher the box is
    /// shown on the UI thread; the modal variants wait until it is closed, ShowException does not.
    /// </summary>
    public static class MessageViewModel
    {
        public static void ShowInfoModal(IContext context, bool useDispatcher, string title, string message)
        {
            Show(context, useDispatcher, true, message, title, MessageBoxImage.Information);
        }

        public static void ShowExceptionModal(IContext context, bool useDispatcher, Exception exception, string versionInfo)
        {
            Show(context, useDispatcher, true, GetExceptionText(exception, versionInfo), Resource.Error, MessageBoxImage.Error);
        }

        public static void ShowException(IContext context, bool useDispatcher, Exception exception, string versionInfo)
        {
            Show(context, useDispatcher, false, GetExceptionText(exception, versionInfo), Resource.Error, MessageBoxImage.Error);
        }

        private static string GetExceptionText(Exception exception, string versionInfo)
        {
            // The expanded message comes first, then two line breaks, which leave one blank line,
            // then the version info.
            return exception.ExpandedMessage(true) + Environment.NewLine + Environment.NewLine + versionInfo;
        }

        private static void Show(IContext context, bool useDispatcher, bool wait, string message, string caption, MessageBoxImage image)
        {
            // The service is looked up inside the lambda, so with the dispatcher the lookup runs
            // wherever the dispatcher runs the action.
            Action show = () => context.GetExportedService<IMessageBox>().Show(message, caption, MessageBoxButton.OK, image);
            if (!useDispatcher)
            {
                show();
                return;
            }

            var dispatcher = context.Get<IDispatcherContext>();
            // Invoke runs the action synchronously, while BeginInvoke queues it and returns
            // straight away.
            if (wait)
                dispatcher.Invoke(show);
            else
                dispatcher.BeginInvoke(show);
        }
    }
}
