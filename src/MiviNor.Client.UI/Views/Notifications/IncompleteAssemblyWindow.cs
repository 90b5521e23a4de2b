/*
 * Exported through MEF as a new instance per import, this window shows the incomplete-assembly
 * notice as a modal dialog over the main window and closes with a true result when its close
 * command runs.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.View_Interfaces;
using System.Threading.Tasks;

namespace MiviNor.Client.UI.Views.Notifications
{
	[Export(typeof (IIncompleteAssemblyView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class IncompleteAssemblyWindow : IIncompleteAssemblyView
    {
        public IncompleteAssemblyWindow()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        Task<bool?> IIncompleteAssemblyView.ShowDialog()
        {
            // ShowDialog blocks until the window closes, so the returned task is already
            // completed.
            return Task.FromResult(ShowDialog());
        }

        private void CloseCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // OK confirms; setting the result closes the dialog.
            DialogResult = true;
        }
    }
}
