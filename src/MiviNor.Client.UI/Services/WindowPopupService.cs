/*
 * Opens windows for view models. The window type comes from a DataTemplateEx found in application
 * resources under the view model's type; the window gets the view model as DataContext and the
 * main window as owner, and is recorded in a static map keyed by view model until it closes. Modal
 * display is bracketed by the activity's modal mode, while non-modal display reuses a window
 * already open for the same view model. Window work is marshalled onto the application dispatcher
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.UI.Resources;
using MiviNor.Common;

namespace MiviNor.Client.UI.Services
{
    [Export(typeof(IWindowPopupService))]
    public class WindowPopupService : IWindowPopupService
    {
        /// <summary>
        /// Static, so it is shared by every instance of the service; entries are added in
        /// SetupWindow and removed in OnWindowClosed.
        /// </summary>
        private static readonly Dictionary<object, Window> __currentOpenedWindows = new Dictionary<object, Window>();

        public void ShowDialog(object viewModel)
        {
            var window = CreateWindow(viewModel);
            ThreadSafeShowDialog(window);
        }

        public void ShowNonModalDialog(object viewModel)
        {
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                // Re-enters on the dispatcher thread and waits, so the map lookup and window
                // creation happen there.
                Application.Current.Dispatcher.Invoke(() => ShowNonModalDialog(viewModel));
                return;
            }
            if (__currentOpenedWindows.ContainsKey(viewModel))
            {
                var window = __currentOpenedWindows[viewModel];
                if (window.WindowState == WindowState.Minimized)
                {
                    // A minimized window is restored before it is shown again.
                    window.WindowState = WindowState.Normal;
                }

                ThreadSafeShowDialog(__currentOpenedWindows[viewModel], false);
            }
            else
            {
                var window = CreateWindow(viewModel);
                ThreadSafeShowDialog(window, false);
            }

        }

        public void CloseDialog(object viewModel)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                if (!__currentOpenedWindows.ContainsKey(viewModel))
                {
                    return;
                }
                // Closing raises Closed, whose handler removes the map entry.
                __currentOpenedWindows[viewModel].Close();
            }
            else
            {
                // Invoke blocks the caller until the close has run on the dispatcher thread.
                Application.Current.Dispatcher.Invoke(() => CloseDialog(viewModel));
            }
        }

        public bool IsDialogOpen(object viewModel)
        {
            // Reads the map on the calling thread without marshalling.
            return __currentOpenedWindows.ContainsKey(viewModel);
        }

        private Window CreateWindow(object viewModel)
        {
            // The lookup key is the view model's exact runtime type.
            var dt = Application.Current.TryFindResource(new DataTemplateKey(viewModel.GetType())) as DataTemplateEx;
            Window window = null;

            if (Application.Current.Dispatcher.CheckAccess())
            {
                window = CreateWindowCore(dt, viewModel);
            }
            else
            {
                // Invoke waits, so window is assigned before it is returned.
                Application.Current.Dispatcher.Invoke(() => { window = CreateWindowCore(dt, viewModel); });
            }

            return window;
        }

        private Window CreateWindowCore(DataTemplateEx dt, object targetViewModel)
        {
            // Activator.CreateInstance needs WindowType to have a public parameterless
            // constructor.
            var window = Activator.CreateInstance(dt.WindowType) as Window;
            // The parent view model is passed as null, so the owner here is the main window.
            SetupWindow(window, null, targetViewModel);
            return window;
        }

        private void SetupWindow(Window window,object parentViewModel, object targetViewModel)
        {
            // The window is registered before it is shown, so IsDialogOpen reports true from
            // creation until Closed fires.
            __currentOpenedWindows.Add(targetViewModel,window);
            if (parentViewModel == null)
            {
                window.Owner = Application.Current.MainWindow;
            }
            window.DataContext = targetViewModel;
            window.Closed += OnWindowClosed;
        }

        private void ThreadSafeShowDialog(Window window,bool isModel=true)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                ShowDialogCore(window,isModel);
            }
            else
            {
                // BeginInvoke does not wait, so the caller can return before the window appears,
                // unlike the blocking Invoke in CreateWindow.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => ShowDialogCore(window,isModel)));
            }
        }

        private void ShowDialogCore(Window window,bool isModel=true)
        {
            if (isModel)
            {
                var activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
                // Modal mode starts before ShowDialog blocks and ends once it returns after the
                // window closes.
                activity.ApplicationActions.StartModalMode(false, string.Empty);
                window.ShowDialog();
                activity.ApplicationActions.EndModalMode();
            }
            else
            {
                // Show returns at once, leaving the window open alongside the caller.
                window.Show();
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            var window = (Window)sender;
            // The entry is removed under the window's DataContext, which is the key set in
            // SetupWindow unless the DataContext has since been replaced.
            window.Closed -= OnWindowClosed;
            window.Owner = null;
            __currentOpenedWindows.Remove(window.DataContext);
        }
    }
}
