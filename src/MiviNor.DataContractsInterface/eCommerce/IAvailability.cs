/*
 * A quantity of an item that is available as of a given date.
 */
using System;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IAvailability
    {
        double AvailableQuantity { get; }
        DateTime AvailableOnDate { get; }
    }
}
