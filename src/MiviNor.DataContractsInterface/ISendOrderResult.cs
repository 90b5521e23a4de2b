/*
 * Reports the outcome of sending an order, carrying both the sent-order id and the order id.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface ISendOrderResult
    {
        OrderOperationResult OrderOperationResult { get; }
        long SentOrderId { get; }
        long OrderId { get; }
    }
}
