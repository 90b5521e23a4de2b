/*
 * Code-behind that only loads the view's XAML content and sets no data context or logic of its
 * own.
 */
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Views
{

    /// <summary>
    /// Interaction logic for RankingPropertiesView.xaml
    /// </summary>
    public partial class RankingPropertiesView : UserControl
    {
        public RankingPropertiesView()
        {
            InitializeComponent();
        }
    }
}
