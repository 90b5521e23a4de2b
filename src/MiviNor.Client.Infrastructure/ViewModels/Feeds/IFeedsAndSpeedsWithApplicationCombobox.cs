/*
 * Application-type combo box contract. It holds the selected type and a dictionary that maps each
 * type to its display text.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsWithApplicationCombobox
    {
        FeedSpeedApplicationType SelectedApplication { get; set; }
        Dictionary<FeedSpeedApplicationType, string> Applications { get; }
    }
}
