using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.ViewModels;
using System.Windows;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for ArtworkDetailsWindow.xaml
    /// </summary>
    public partial class ArtworkDetailsWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArtworkDetailsWindow"/> class.
        /// </summary>
        public ArtworkDetailsWindow()
        {
            InitializeComponent();

            // Owning the window keeps it above the main window and closes it with it; the main
            // window must already exist when this runs.
            Owner = Application.Current.MainWindow;
        }
    }
}
