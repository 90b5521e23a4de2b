/*
 * Member-less interface implemented by the ShippingDetailsInfo data contract.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IShippingDetailsInfo
    {
    }
}
