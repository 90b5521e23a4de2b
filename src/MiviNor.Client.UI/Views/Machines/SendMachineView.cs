/*
 * Shows a modal dialog, owned by the application's main window, that closes when its view model
 * raises OK or Cancel and reports true or false as the dialog result; Dispose detaches those
 * handlers again.
 */
using System;
using System.Windows;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Machine;

namespace MiviNor.Client.UI.Views.Machines
{
    /// <summary>
    /// Interaction logic for SendMachineView.xaml
    /// </summary>
    public partial class SendMachineView : IDisposable
    {
        public SendMachineView(MiviNor.Client.Infrastructure.View_Models.OkCancelDialogViewModel viewModel)
            : this()
        {
            // Until Dispose removes these handlers, the view model's events keep a reference to
            // this window.
            viewModel.OkRequested += OnOk;
            viewModel.CancelRequested += OnCancel;
            DataContext = viewModel;
        }

        private void OnOk(Object o, EventArgs args) { DialogResult = true; Close(); }
        private void OnCancel(Object o, EventArgs args) { DialogResult = false; Close(); }

        public SendMachineView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        public void Dispose()
        {
            var viewModel = (SendMachineViewModel)DataContext;
            viewModel.OkRequested -= OnOk;
            viewModel.CancelRequested -= OnCancel;
        }
    }
}
