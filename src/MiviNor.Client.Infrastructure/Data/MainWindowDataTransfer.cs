namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// MainWindowDataTransfer. Transfer data from and to MainWindowViewModel
    /// </summary>
    public class MainWindowDataTransfer
    {
        /// <summary>
        /// Gets the hosted view model.
        /// </summary>
        /// <value>The hosted view model.</value>
        public object HostedViewModel { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowDataTransfer"/> class.
        /// </summary>
        /// <param name="hostedViewModel">The hosted view model.</param>
        public MainWindowDataTransfer(object hostedViewModel)
        {
            // Accepts any object, including null; consumers must cast it to the expected view
            // model type.
            HostedViewModel = hostedViewModel;
        }
    }
}
