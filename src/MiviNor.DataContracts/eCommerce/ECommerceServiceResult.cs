/*
 * Result envelope returned by eCommerce service calls: a success flag, the affected order, and
 * messages grouped by message type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// OrderInfo is registered as a known type because the OrderInfo member is declared by
    /// interface.
    /// </summary>
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof(OrderInfo))]
    public class ECommerceServiceResult : IECommerceServiceResult
    {
        #region Data Members
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public IOrderInfo OrderInfo { get; set; }
        /// <summary>
        /// Each message type maps to its list of texts; the dictionary is null unless assigned.
        /// </summary>
        [DataMember]
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }
        #endregion
    }
}
