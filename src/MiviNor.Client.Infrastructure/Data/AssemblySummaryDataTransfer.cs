using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// AssemblySummaryDataTransfer. Transfer data from and to AssemblySummaryViewModel
    /// </summary>
    public class AssemblySummaryDataTransfer
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public AssemblySummaryViewModel ViewModel { get; protected set; }

        /// <summary>
        /// Gets or sets the assembly summary tool items.
        /// </summary>
        /// <value>The assembly summary tool items.</value>
        public List<KeyValueModel> AssemblySummaryToolItems { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblySummaryDataTransfer"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public AssemblySummaryDataTransfer(AssemblySummaryViewModel viewModel)
        {
            // Only the view model is set here; AssemblySummaryToolItems stays null until a caller
            // assigns it.
            this.ViewModel = viewModel;
        }
    }
}
