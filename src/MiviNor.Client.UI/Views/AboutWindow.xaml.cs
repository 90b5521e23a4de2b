using MiviNor.Client.UI.Helpers;
using System.Windows;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutWindow"/> class.
        /// </summary>
        public AboutWindow()
        {
            InitializeComponent();

            // The window handle exists only from SourceInitialized on, so the buttons cannot be
            // removed in the constructor, before the window is shown.
            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
    }
}
