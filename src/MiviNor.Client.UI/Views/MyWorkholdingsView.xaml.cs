/*
 * User control that binds the same three routed commands for workholdings: context menu, object
 * file download and 3D assembly download. Its download handlers pass the FileMenuItem command
 * parameter to the MyWorkholdingsViewModel in DataContext. They return quietly when DataContext is
 * another type or the parameter is not a FileMenuItem.
 */
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.UI.Helpers;

namespace MiviNor.Client.UI.Views
{
    public partial class MyWorkholdingsView : System.Windows.Controls.UserControl
    {
        public MyWorkholdingsView()
        {
            InitializeComponent();
            RegisterCommands();
        }

        private void RegisterCommands()
        {
            CommandBindings.Add(new CommandBinding(Commands.ShowContextMenu,
                (sender, e) =>
                {
                    // The element where the command started is passed on, so the menu belongs to
                    // the item that was clicked rather than to this control.
                    ContextMenuHelper.ShowContextMenu(e.OriginalSource, e);
                },
                (sender, e) =>
                {
                    e.CanExecute = true;
                    e.Handled = true;
                }));

            CommandBindings.Add(new CommandBinding(Commands.DownloadObjectFile, DownloadObjectFile,
               (sender, e) =>
               {
                   // CanExecute is always true and handled here, which keeps the command enabled
                   // whatever the ancestor bindings say.
                   e.CanExecute = true;
                   e.Handled = true;
               }));

            CommandBindings.Add(new CommandBinding(Commands.Download3DAssembly, Download3DAssembly,
               (sender, e) =>
               {
                   e.CanExecute = true;
                   e.Handled = true;
               }));

        }

        private void DownloadObjectFile(object sender, ExecutedRoutedEventArgs e)
        {
            var dataContext = DataContext as MyWorkholdingsViewModel;
            if (dataContext == null)
            {
                return;
            }
            var fileMenuItem = e.Parameter as FileMenuItem;
            if (fileMenuItem == null)
            {
                return;
            }
            dataContext.DownloadItemFile(fileMenuItem);
        }

        private void Download3DAssembly(object sender, ExecutedRoutedEventArgs e)
        {
            var dataContext = DataContext as MyWorkholdingsViewModel;
            if (dataContext == null)
            {
                return;
            }
            var fileMenuItem = e.Parameter as FileMenuItem;
            if (fileMenuItem == null)
            {
                return;
            }

            dataContext.Download3DAssembly(fileMenuItem);
        }

    }
}
