/*
 * Reports the result code of a single user operation.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IUserOperation
    {
        UserOperationResult UserOperationResult { get; }
    }
}
