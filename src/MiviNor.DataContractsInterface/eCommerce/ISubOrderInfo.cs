/*
 * Empty interface implemented by the SubOrderInfo data contract class.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface ISubOrderInfo
    {
    }
}
