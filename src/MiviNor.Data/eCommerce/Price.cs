/*
 * Holds the pricing of an item in one unit of measure and currency: list and net prices per unit
 * and extended, discount, margin and currency symbol.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class Price : IPrice
    {
        #region Constructors
        public Price(string unitOfMeasure, decimal unitListPrice, decimal unitNetPrice, decimal extendedNetPrice, decimal discount, string currency)
        {
            UnitOfMeasure = unitOfMeasure;
            UnitListPrice = unitListPrice;
            UnitNetPrice = unitNetPrice;
            ExtendedNetPrice = extendedNetPrice;
            Discount = discount;
            Currency = currency;
        }
        #endregion

        #region Properties
        public string UnitOfMeasure { get; private set; }
        public decimal UnitListPrice { get; set; }
        /// <summary>
        /// ExtendedListPrice, TotalMargin and CurrencySymbol are not set by the constructor, so
        /// they stay 0 or null until assigned.
        /// </summary>
        public decimal ExtendedListPrice { get; set; }
        public decimal UnitNetPrice { get; set; }
        public decimal ExtendedNetPrice { get; set; }
        public decimal TotalMargin { get; set; }
        public decimal Discount { get; set; }
        public string Currency { get; private set; }
        public string CurrencySymbol { get; set; }
        #endregion
    }
}
