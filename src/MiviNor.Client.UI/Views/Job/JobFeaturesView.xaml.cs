using System.Windows;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for JobFeaturesView.xaml
    /// </summary>
    public partial class JobFeaturesView
    {
        /// <summary>
        /// Builds the visual tree declared in JobFeaturesView.xaml; no other setup.
        /// </summary>
        public JobFeaturesView()
        {
            InitializeComponent();
        }
    }
}
