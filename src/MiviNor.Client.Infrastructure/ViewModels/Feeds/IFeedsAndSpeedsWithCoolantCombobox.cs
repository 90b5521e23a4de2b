/*
 * Coolant combo box contract: the selected coolant and the list of coolants to choose from.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsWithCoolantCombobox
    {
        Coolant SelectedCoolant { get; set; }
        IList<Coolant> Coolants { get; }
    }
}
