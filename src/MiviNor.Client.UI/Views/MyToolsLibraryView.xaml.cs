/*
 * User control that binds three routed commands for the tool library: show a context menu,
 * download an item's object file, and download its 3D assembly. The two download handlers read the
 * FileMenuItem passed as the command parameter and hand it to the MyToolsLibraryViewModel in
 * DataContext. They do nothing if either the parameter or DataContext is null or of another type.
 */
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.UI.Helpers;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for MyToolsLibraryView.xaml
    /// </summary>
    public partial class MyToolsLibraryView : System.Windows.Controls.UserControl
    {
        public MyToolsLibraryView()
        {
            InitializeComponent();
            // The bindings are added in the constructor, so they exist before any of these
            // commands can be routed through this control.
            RegisterCommands();
        }

        private void RegisterCommands()
        {
            CommandBindings.Add(new CommandBinding(Commands.ShowContextMenu,
                (sender, e) =>
                {
                    ContextMenuHelper.ShowContextMenu(e.OriginalSource, e);
                },
                (sender, e) =>
                {
                    // Each CanExecute handler always reports true and marks the query handled, so
                    // bindings higher up cannot disable these commands for elements inside this
                    // view.
                    e.CanExecute = true;
                    e.Handled = true;
                }));

            CommandBindings.Add(new CommandBinding(Commands.DownloadObjectFile, DownloadObjectFile,
                (sender, e) =>
                {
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
            var dataContext = DataContext as MyToolsLibraryViewModel;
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
            var dataContext = DataContext as MyToolsLibraryViewModel;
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
