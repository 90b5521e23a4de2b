/*
 * Target e-mail address and message for a transferred cart, both settable.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface ITransferredCartInfo
    {
        string ToEmailAddress { get; set; }
        string Message { get; set; }
    }
}
