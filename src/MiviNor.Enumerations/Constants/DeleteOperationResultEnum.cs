/*
 * Lists delete results; Success is zero, so an unset result reads as Success.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum DeleteOperationResultEnum
    {
        Success = 0,
        Failed = 1,
        OK = 2,
        DeletionFailed = 3,
        DeleteOperationSucceeded = 4,
    }
}
