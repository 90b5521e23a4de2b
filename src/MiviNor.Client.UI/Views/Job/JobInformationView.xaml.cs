using System.Windows;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for JobInformationView.xaml
    /// </summary>
    public partial class JobInformationView
    {
        /// <summary>
        /// Builds the view declared in JobInformationView.xaml; no other setup.
        /// </summary>
        public JobInformationView()
        {
            InitializeComponent();
        }
    }
}
