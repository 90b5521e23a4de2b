/*
 * Hosts the main shell window behind IMainWindowView and routes the standard browse back and
 * forward commands to breadcrumb navigation on the activity header view model. That view model is
 * looked up again on every command query and execution, so a missing link in the chain disables
 * the commands instead of throwing. Closing the window flags the application as shutting down and
 * then shuts it down. Show, Close and Closing on the interface forward to the window's own
 * members.
 */
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IMainWindowView))]
    public partial class MainWindow : System.Windows.Window, IMainWindowView
    {
        public FrameworkElement GetActivitiesHost()
        {
            return this.Activities;
        }

        /// <summary>
        /// Follows DataContext, then ActivityHeaderArea, then that view's DataContext; any link
        /// that is null or of another type yields null.
        /// </summary>
        private ActivityHeaderViewModel ActivityHeaderViewModel
        {
            get
            {
                var mainWindowViewModel = this.DataContext as MainWindowViewModel;
                if (mainWindowViewModel == null)
                    return null;

                var activityHeaderView = mainWindowViewModel.ActivityHeaderArea as IActivityHeaderView;
                if (activityHeaderView == null)
                    return null;

                return activityHeaderView.DataContext as ActivityHeaderViewModel;
            }
        }

        public MainWindow()
        {
            InitializeComponent();
            // Setting Handled on the CanExecute query stops it routing on to parent elements once
            // this window has answered it.
            CommandBindings.Add(new CommandBinding(
                NavigationCommands.BrowseBack,
                BreadcrumbBack,
                (sender, e) =>
                        {
                            e.CanExecute = ActivityHeaderViewModel != null && ActivityHeaderViewModel.CanBreadcrumbGoBack();
                            e.Handled = true;
                        }));

            CommandBindings.Add(new CommandBinding(
                NavigationCommands.BrowseForward,
                BreadcrumbForward,
                (sender, e) =>
                        {
                            e.CanExecute = ActivityHeaderViewModel != null && ActivityHeaderViewModel.CanBreadcrumbGoForward();
                            e.Handled = true;
                        }));
        }

        /// <summary>
        /// The null check repeats because the view model can change between the CanExecute query
        /// and execution.
        /// </summary>
        private void BreadcrumbForward(object sender, ExecutedRoutedEventArgs e)
        {
            if (ActivityHeaderViewModel != null)
                ActivityHeaderViewModel.BreadcrumbGoForward();
        }

        private void BreadcrumbBack(object sender, ExecutedRoutedEventArgs e)
        {
            if (ActivityHeaderViewModel != null)
                ActivityHeaderViewModel.BreadcrumbGoBack();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The flag is stored before Shutdown is called, so code that runs during shutdown can
            // already read it.
            Application.Current.Properties["IsShuttingDown"] = true;
            Application.Current.Shutdown();

            base.OnClosed(e);
        }

        public void Minimize()
        {
            WindowState = System.Windows.WindowState.Minimized;
        }

        public void Enable()
        {
            // BeginInvoke queues the change on the window's own thread, so this can be called from
            // any thread and returns before the window is enabled.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                        new Action(() => { this.IsEnabled = true; }));
        }

        /// <summary>
        /// Explicit implementations let the interface reach Window.Show and Window.Close without
        /// exposing extra public members.
        /// </summary>
        void IMainWindowView.Show()
        {
            Show();
        }

        void IMainWindowView.Close()
        {
            Close();
        }

        event System.ComponentModel.CancelEventHandler IMainWindowView.Closing
        {
            add { Closing += value; }
            remove { Closing -= value; }
        }

    }
}
