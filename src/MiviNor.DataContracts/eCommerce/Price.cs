/*
 * Price data contract for an item: unit of measure, unit list and net prices, extended list and
 * net prices, discount and currency.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class Price : IPrice
    {
        #region Data Members
        [DataMember]
        public string UnitOfMeasure { get; set; }
        [DataMember]
        public decimal UnitListPrice { get; set; }
        [DataMember]
        public decimal UnitNetPrice { get; set; }
        /// <summary>
        /// Extended prices are carried as supplied; nothing here derives them from the unit prices.
        /// </summary>
        [DataMember]
        public decimal ExtendedListPrice { get; set; }
        [DataMember]
        public decimal ExtendedNetPrice { get; set; }
        /// <summary>
        /// Not a DataMember, so serialization leaves it out and it reads 0 on the receiving side.
        /// </summary>
        public decimal TotalMargin { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencySymbol { get; set; }
        #endregion
    }
}
