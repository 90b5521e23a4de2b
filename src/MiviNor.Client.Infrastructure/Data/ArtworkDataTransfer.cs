using System.Collections;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Implements the <see cref="IDataTransfer" />
    /// </summary>
    /// <seealso cref="MiviNor.Client.Infrastructure.Data.IDataTransfer" />
    public class ArtworkDataTransfer : IDataTransfer
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ToolItemArtworkPageViewModel ViewModel { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtworkDataTransfer"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public ArtworkDataTransfer(ToolItemArtworkPageViewModel viewModel)
        {
            // The view model is held by reference, and Transfer delegates to it, so a null here
            // fails only when Transfer is called.
            ViewModel = viewModel;
        }

        /// <summary>
        /// Saves the ViewModel values into the given parameters.
        /// </summary>
        /// <param name="source">The parameter where we should save values from ViewModel.</param>
        /// <param name="target">The target.</param>
        public void Transfer(IList source, IList target)
        {
            // Both lists are passed through unchanged; the direction of copying is decided by the
            // view model.
            ViewModel.Transfer(source, target);
        }
    }
}
