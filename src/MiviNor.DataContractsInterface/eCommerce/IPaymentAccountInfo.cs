/*
 * Empty interface; no members are required of implementing types.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IPaymentAccountInfo
    {
    }
}
