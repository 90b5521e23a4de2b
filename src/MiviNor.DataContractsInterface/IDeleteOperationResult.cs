/*
 * Delete outcome as an enum value for the object with the given Id.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IDeleteOperationResult
    {
        DeleteOperationResultEnum OperationResultEnum { get; }
        long Id { get; }
    }
}
