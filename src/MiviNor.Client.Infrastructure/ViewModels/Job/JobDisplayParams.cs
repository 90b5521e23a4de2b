namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// Carries the job details pane to show when the job details view model is entered.
    /// </summary>
    public class JobDisplayParams
    {
        public JobDetailsPane JobDetailsPane { get; private set; }

        public JobDisplayParams(JobDetailsPane jobDetailsPane)
        {
            JobDetailsPane = jobDetailsPane;
        }
    }
}
