/*
 * A WPF disclaimer window exported through MEF as IDisclaimerWindowView, created fresh for each
 * import. The interface members forward to Window's Show, ShowDialog, Hide and Close, and the
 * window tells its view model when it begins closing.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Views.User
{
    [Export(typeof(IDisclaimerWindowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DisclaimerWindowView : Window, IDisclaimerWindowView
    {
        public DisclaimerWindowView()
        {
            InitializeComponent();

            // Runs however the close starts, through the interface or the title bar. It calls
            // Close on a DisclaimerViewModel DataContext and ignores a DataContext of any other
            // type.
            this.Closing += (o, e) =>
            {
                if (this.DataContext is DisclaimerViewModel vm)
                {
                    vm.Close();
                }
            };
        }

        void IDisclaimerWindowView.Show()
        {
            this.Show();
        }

        bool? IDisclaimerWindowView.ShowDialog()
        {
            return this.ShowDialog();
        }

        void IDisclaimerWindowView.Hide()
        {
            this.Hide();
        }

        void IDisclaimerWindowView.Close()
        {
            this.Close();
        }
    }
}
