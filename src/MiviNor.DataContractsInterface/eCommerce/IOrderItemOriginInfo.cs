/*
 * Names one origin of order items together with its origin type.
 */
using MiviNor.Enumerations.Shop;
 
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IOrderItemOriginInfo
    {
        ItemOriginType OriginType { get; }
        string OriginName { get; }
    }
}
