/*
 * Immutable pair of a quantity and a location string, both set once through the constructor.
 */
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class AvailabilityInfo : IAvailabilityInfo
    {
        public int Quantity { get; private set; }
        public string Location { get; private set; }

        public AvailabilityInfo(int quantity, string location)
        {
            Quantity = quantity;
            Location = location;
        }
    }
}
