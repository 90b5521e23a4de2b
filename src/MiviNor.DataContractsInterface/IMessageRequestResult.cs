/*
 * Success flag with an error message string for a message request.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMessageRequestResult
    {
        bool Success { get; }
        string ErrorMessage { get; }
    }
}
