/*
 * Window owned by the application's main window, which keeps it above that window and minimises it
 * with that window.
 */
using System.Windows;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for EditToolItemPropertyWindow.xaml
    /// </summary>
    public partial class EditToolItemPropertyWindow : Window
    {
        public EditToolItemPropertyWindow()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }
    }
}
