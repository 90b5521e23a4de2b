/*
 * Unit list and net prices, extended net price, discount, unit of measure and currency for an
 * item.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IPrice
    {
        string UnitOfMeasure { get; }
        decimal UnitListPrice { get; }
        decimal UnitNetPrice { get; }
        decimal ExtendedNetPrice { get; }
        decimal Discount { get; }
        string Currency { get; }
    }
}
