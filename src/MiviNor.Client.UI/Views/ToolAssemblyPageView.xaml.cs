/*
 * Binds four routed commands on the tool assembly page: one shows a context menu through a helper,
 * and the others act on file menu entries. Every command's CanExecute query answers true and is
 * marked handled. The two download handlers pass a FileMenuItem command parameter to the page's
 * view model and do nothing when either the DataContext or the parameter has another type. On
 * unload, the filter panel's events are unhooked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.UI.Helpers;

namespace MiviNor.Client.UI.Views
{
    public partial class ToolAssemblyPageView : UserControl
    {
        public ToolAssemblyPageView()
        {
            InitializeComponent();
            RegisterCommands();

            this.Unloaded += ToolAssemblyPageViewUnloaded;
        }

        private void ToolAssemblyPageViewUnloaded(object sender, RoutedEventArgs e)
        {
            // The Unloaded subscription is only made in the constructor, so removing it here means
            // later unloads of the same instance skip UnhookEvents.
            filterCollapsiblePanel.UnhookEvents();
            this.Unloaded -= ToolAssemblyPageViewUnloaded;
        }

        private void RegisterCommands()
        {
            // OriginalSource is the element the command was raised from, whereas sender is this
            // view, which holds the binding.
            CommandBindings.Add(new CommandBinding(Infrastructure.Commands.Commands.ShowContextMenu,
                                                   (sender, e) => ContextMenuHelper.ShowContextMenu(e.OriginalSource, e), 
                                                   (sender, e) =>
                                                       {
                                                           e.CanExecute = true;
                                                           e.Handled = true;
                                                       }));

            CommandBindings.Add(new CommandBinding(Infrastructure.Commands.Commands.DownloadObjectFile,
                                       DownloadObjectFile,
                                       (sender, e) =>
                                       {
                                           e.CanExecute = true;
                                           e.Handled = true;
                                       }));

            CommandBindings.Add(new CommandBinding(Infrastructure.Commands.Commands.RequestModelFile,
                                      RequestModelFile,
                                      (sender, e) =>
                                      {
                                          e.CanExecute = true;
                                          e.Handled = true;
                                      }));

            CommandBindings.Add(new CommandBinding(Infrastructure.Commands.Commands.Download3DAssembly,
                                Download3DAssembly,
                            (sender, e) =>
                            {
                                e.CanExecute = true;
                                e.Handled = true;
                            }));
            
        }

        private void DownloadObjectFile(object sender, ExecutedRoutedEventArgs e)
        {
            // Returns quietly when no ToolAssemblyPageViewModel is bound, for example before
            // DataContext is set.
            var toolAssemblyPageViewModel = DataContext as ToolAssemblyPageViewModel;
            if (toolAssemblyPageViewModel == null)
            {
                return;
            }

            // The parameter comes from the command source, so a missing or differently typed
            // parameter ends the command without any effect.
            var filemenuItem = e.Parameter as FileMenuItem;
            if (filemenuItem == null)
            {
                return;
            }

            toolAssemblyPageViewModel.DownloadItemFile(filemenuItem);
        }

        private void Download3DAssembly(object sender, ExecutedRoutedEventArgs e)
        {
            var toolAssemblyPageViewModel = DataContext as ToolAssemblyPageViewModel;
            if (toolAssemblyPageViewModel == null)
            {
                return;
            }

            var filemenuItem = e.Parameter as FileMenuItem;
            if (filemenuItem == null)
            {
                return;
            }

            // Same checks as DownloadObjectFile, but the item is handed to the 3D assembly
            // download instead.
            toolAssemblyPageViewModel.Download3DAssembly(filemenuItem);
        }
        private void RequestModelFile(object sender, ExecutedRoutedEventArgs e)
        {
            var toolAssemblyPageViewModel = DataContext as ToolAssemblyPageViewModel;
            if (toolAssemblyPageViewModel == null)
            {
                return;
            }
        }

    }
}
