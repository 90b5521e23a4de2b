/*
 * Holds a visibility flag and a lookup from image id to description, built once from the given
 * item locations.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.View_Models.Items
{
    public class PreferredItemViewModel
    {
        public bool IsVisible { get; }
        public Dictionary<int, string> ImageIdToDescription { get; }

        public PreferredItemViewModel(bool isVisible, IEnumerable<IPreferredItemLocation> itemLocations)
        {
            IsVisible = isVisible;
            // A null sequence leaves the lookup null, and two locations sharing an ImageId make
            // ToDictionary throw.
            ImageIdToDescription = itemLocations?.ToDictionary(l => l.ImageId, l => l.Description);
        }
    }
}
