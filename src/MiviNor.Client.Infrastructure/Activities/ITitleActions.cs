using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Activities
{
    /// <summary>
    /// Keeps the window title in step with the open job and the user.
    /// </summary>
    public interface ITitleActions
    {
        /// <summary>
        /// Gets sets the Job.  When the Job is set the JobWindowTitle will be updated.
        /// </summary>
        IJob Job { get; set; }

        /// <summary>
        /// Updates main application title bar caption with current document/user name.
        /// </summary>
        void UpdateApplicationTitle();
    }
}
