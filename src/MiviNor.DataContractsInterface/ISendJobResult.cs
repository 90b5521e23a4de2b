/*
 * Reports the outcome of sending a job to an email address, along with the job id.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface ISendJobResult
    {
        JobOperationResult JobOperationResult { get; }
        string SendJobToEmailAddress { get; }
        long JobId { get; }
    }
}
