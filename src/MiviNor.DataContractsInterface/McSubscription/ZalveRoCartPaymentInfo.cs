/*
 * Declares no members; it serves only as a type to refer to.
 */
namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoCartPaymentInfo
    {
    }
}
