/*
 * Data contract naming where an order item came from, as an origin type plus a free-text name;
 * OrderInfoBase keeps a list of them.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class OrderItemOriginInfo : IOrderItemOriginInfo
    {
        #region Data Members
        [DataMember]
        public ItemOriginType OriginType { get; set; }
        [DataMember]
        public string OriginName { get; set; }
        #endregion
    }
}
