/*
 * Serializable price-and-availability answer for a configured custom tool. It holds the
 * configuration, order and job ids, the currency, one item entry per quote line, the sold-to,
 * ship-to and carrier used, and the identifiers of the matching standard tool. The interface-typed
 * members can only carry the concrete classes listed as known types, and any other implementation
 * fails to serialize. The two enum values travel as shorts in private fields and are reached
 * through wrapper properties that are not serialized themselves.
 */
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface.CustomSolution;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    [KnownType(typeof(RecipientInfo))]
    [KnownType(typeof(ShippingAddress))]
    [KnownType(typeof(CarrierInfo))]
    [KnownType(typeof(CustomToolItemPriceAvailabilityInfo))]
    public partial class CustomToolPriceAvailabilityInfo : ICustomToolPriceAvailabilityInfo
    {
        /// <summary>
        /// The tool type and configuration mode are serialized as short values, and CustomToolType
        /// and CustomToolConfigurateMode cast to and from the enums, so their enum values must fit
        /// in a short.
        /// </summary>
        [DataMember]
        private short _customToolType;
        [DataMember]
        private short _customToolConfigurateMode;

        [DataMember]
        public int ConfigurationId { get; set; }

        [DataMember]
        public long OrderId { get; set; }

        [DataMember]
        public string Currency { get; set; }

        /// <summary>
        /// Entries serialize only as CustomToolItemPriceAvailabilityInfo, the one item
        /// implementation declared as a known type.
        /// </summary>
        [DataMember]
        public List<ICustomToolItemPriceAvailabilityInfo> PriceAvailabilityInfos { get; set; }

        [DataMember]
        public DataContractsInterface.eCommerce.IRecipientInfo SoldToUsed { get; set; }

        [DataMember]
        public DataContractsInterface.eCommerce.IShippingAddress ShipToUsed { get; set; }

        [DataMember]
        public DataContractsInterface.eCommerce.ICarrierInfo CarrierUsed { get; set; }

        [DataMember]
        public long ObjectIdOfToolMatchingConfiguration { get; set; }

        [DataMember]
        public string MaterialNumberOfToolMatchingConfiguration { get; set; }

        [DataMember]
        public List<long> ParentModuleIdsOfToolMatchingConfiguration { get; set; }

        [DataMember]
        public int MinimumOrderQuantity { get; set; }

        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public bool IsForDistributorModel { get; set; }

        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }

        /// <summary>
        /// Not a data member. Reads and writes go through _customToolType, so setting this property
        /// changes the value that goes on the wire.
        /// </summary>
        public UserCustomToolType CustomToolType
        {
            get => (UserCustomToolType)_customToolType;
            set => _customToolType = (short)value;
        }
        public UserCustomToolConfigMode CustomToolConfigurateMode
        {
            get => (UserCustomToolConfigMode)_customToolConfigurateMode;
            set => _customToolConfigurateMode = (short)value;
        }

        [DataMember]
        public PurchasingAccount.JaldetiaCustomerAccountInfoWeb JaldetiaCustomerAccountInfo { get; set; }
    }
}
