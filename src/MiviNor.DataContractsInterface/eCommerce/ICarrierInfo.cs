/*
 * Shipping carrier with its id, name, account number and default flag.
 */
namespace MiviNor.DataContractsInterface.eCommerce 
{
    public interface ICarrierInfo
    {
        string CarrierId { get; }
        string Name { get; }
        string AccountNo { get; }
        bool IsDefault { get; }
    }
}
