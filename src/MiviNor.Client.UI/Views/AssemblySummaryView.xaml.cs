/*
 * Wires three routed commands into this view: one shows a context menu for the clicked element,
 * and two downloads hand a FileMenuItem command parameter to the AssemblySummaryViewModel found in
 * DataContext. Bindings are added in the constructor, cleared on Unloaded, and added again on the
 * next Loaded. Unloaded and Loaded handlers take turns, so only one of them is subscribed at a
 * time and each load adds the bindings once.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.UI.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for AssemblySummaryView.xaml
    /// </summary>
    public partial class AssemblySummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblySummaryView"/> class.
        /// </summary>
        public AssemblySummaryView()
        {
            InitializeComponent();

            RegisterCommands();

            // The constructor has already registered the bindings, so the cycle starts by waiting
            // for Unloaded rather than Loaded.
            this.Unloaded += new RoutedEventHandler(AssemblySummaryView_Unloaded);
        }

        private void RegisterCommands()
        {
            this.CommandBindings.Add(new CommandBinding(Commands.ShowContextMenu,
                (sender, e) => ContextMenuHelper.ShowContextMenu(e.OriginalSource, e),
                (sender, e) =>
                {
                    // Marking the query Handled stops it from routing further up, so this view
                    // alone decides that the command is available.
                    e.CanExecute = true;
                    e.Handled = true;
                }
            ));
            this.CommandBindings.Add(new CommandBinding(Commands.DownloadObjectFile,
                (sender, e) => DownloadObjectFile(sender, e),
                (sender, e) =>
                {
                    e.CanExecute = true;
                    e.Handled = true;
                }
            ));
            this.CommandBindings.Add(new CommandBinding(Commands.Download3DAssembly,
                (sender, e) => Download3DAssembly(sender, e),
                (sender, e) =>
                {
                    e.CanExecute = true;
                    e.Handled = true;
                }
            ));
        }

        private void DownloadObjectFile(object sender, ExecutedRoutedEventArgs e)
        {
            var viewModel = DataContext as AssemblySummaryViewModel;
            // Both download handlers return silently when DataContext is not this view model or
            // the parameter is not a FileMenuItem.
            if (viewModel == null) return;

            var fileMenuItem = e.Parameter as FileMenuItem;
            if (fileMenuItem == null) return;

            viewModel.DownloadItemFile(fileMenuItem);
        }

        private void Download3DAssembly(object sender, ExecutedRoutedEventArgs e)
        {
            var viewModel = DataContext as AssemblySummaryViewModel;
            if (viewModel == null) return;

            var fileMenuItem = e.Parameter as FileMenuItem;
            if (fileMenuItem == null) return;

            viewModel.Download3DAssembly(fileMenuItem);
        }

        private void AssemblySummaryView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the bindings on unload; they are registered again when the view is loaded
            // again.
            this.CommandBindings.Clear();
            // Removing with a new delegate works because delegates compare equal by target and
            // method; swapping to Loaded keeps repeated cycles from stacking duplicate handlers.
            this.Unloaded -= new RoutedEventHandler(AssemblySummaryView_Unloaded);
            this.Loaded += new RoutedEventHandler(AssemblySummaryView_Loaded);
        }

        private void AssemblySummaryView_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(AssemblySummaryView_Loaded);
            // Re-adding the bindings here restores the commands that Unloaded cleared.
            RegisterCommands();
            this.Unloaded += new RoutedEventHandler(AssemblySummaryView_Unloaded);
        }
    }
}
