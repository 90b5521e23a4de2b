using System.Windows;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for JobDetailsView.xaml
    /// </summary>
    public partial class JobDetailsView
    {
        /// <summary>
        /// Builds the job details view declared in JobDetailsView.xaml.
        /// </summary>
        public JobDetailsView()
        {
            InitializeComponent();
        }
    }
}
