/*
 * Code-behind for the assembly summary view that binds three routed commands: one shows a context
 * menu, and two pass a FileMenuItem parameter to download methods on the AssemblySummaryViewModel
 * in DataContext. Every CanExecute handler reports true and marks the event handled. On Unloaded
 * the bindings are cleared and the view waits for Loaded to add them again, so the two handlers
 * alternate and only one is subscribed at a time.
 */
using System.Windows;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.UI.Helpers;

namespace MiviNor.Client.UI.Views
{
    public partial class WorkholdingAssemblySummaryView
    {
        public WorkholdingAssemblySummaryView()
        {
            InitializeComponent();
            RegisterCommands();
            // Bindings are removed on unload and registered again when the view is loaded again.
            Unloaded += AssemblySummaryView_Unloaded;
        }

		/// <summary>
		/// Called from the constructor and again after each reload. An unload has emptied
		/// CommandBindings first, so bindings are not duplicated.
		/// </summary>
		private void RegisterCommands()
		{
			CommandBindings.Add(new System.Windows.Input.CommandBinding(Commands.ShowContextMenu,
				(sender, e) => { ContextMenuHelper.ShowContextMenu(e.OriginalSource, e); } , (sender, e) => { e.CanExecute = true; e.Handled = true; }));

			CommandBindings.Add(new System.Windows.Input.CommandBinding(Commands.DownloadObjectFile, DownloadObjectFile, (sender, e) => { e.CanExecute = true; e.Handled = true; }));

			CommandBindings.Add(new System.Windows.Input.CommandBinding(Commands.Download3DAssembly, Download3DAssembly, (sender, e) => { e.CanExecute = true; e.Handled = true; }));
		}

		private void DownloadObjectFile(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
            // If DataContext is not an AssemblySummaryViewModel or the parameter is not a
            // FileMenuItem, the command silently does nothing.
            if (!(DataContext is AssemblySummaryViewModel viewModel))
            {
                return;
            }

			if (!(e.Parameter is FileMenuItem fileMenuItem))
			{
				return;
			}

			viewModel.DownloadItemFile(fileMenuItem);
		}

		private void Download3DAssembly(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			if (!(DataContext is AssemblySummaryViewModel viewModel))
			{
				return;
			}

			if (!(e.Parameter is FileMenuItem fileMenuItem))
			{
				return;
			}

			viewModel.Download3DAssembly(fileMenuItem);
		}

		private void AssemblySummaryView_Unloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Clear();
            Unloaded -= AssemblySummaryView_Unloaded;
            Loaded += AssemblySummaryView_Loaded;
        }

        private void AssemblySummaryView_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= AssemblySummaryView_Loaded;
            RegisterCommands();
            Unloaded += AssemblySummaryView_Unloaded;
        }
    }
}
