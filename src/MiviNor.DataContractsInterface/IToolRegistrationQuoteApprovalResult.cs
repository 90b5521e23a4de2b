/*
 * Success flag and message from approving tool registration quotes.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IToolRegistrationQuoteApprovalResult
    {
        bool Success { get; }
        string Message { get; }
    }
}
