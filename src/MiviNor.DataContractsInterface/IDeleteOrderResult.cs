/*
 * Outcome of deleting the order identified by OrderId.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IDeleteOrderResult
    {
        OrderOperationResult OrderOperationResult { get; }

        long OrderId { get; }
    }
}
