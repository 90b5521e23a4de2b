/*
 * Outcome of a shop service call: a success flag, the resulting order and messages grouped by
 * message type.
 */
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IECommerceServiceResult
    {
        bool IsSuccess { get; }
        IOrderInfo OrderInfo { get; }
        Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; }
    }
}
