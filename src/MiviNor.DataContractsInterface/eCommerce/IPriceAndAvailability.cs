/*
 * Price and availability answer for one order row: requested quantity, price, weight, minimum
 * order quantity, lead time as text, dated availabilities and messages grouped by message type.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IPriceAndAvailability
    {
        int ItemRowNumber { get; } 
        string OrderNumber { get; } 
        double RequestedQuantity { get; } 
        IPrice Price { get; }
        IWeight Weight { get; }
        int MinOrderQuantity { get; }
        string LeadTime { get; }
        IList<IAvailability> Availabilities { get; }
        Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; }
    }
}
