/*
 * Serializable request for custom tool operations. It identifies the configuration, job,
 * referenced object and node, and carries raw configuration bytes, requested quantities, sold-to
 * and ship-to parties, the purchasing account, and flags for test mode, skipping price and
 * availability, and request logging.
 */
using MiviNor.Enumerations.User;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public partial class CustomToolRequestContext
    {
        /// <summary>
        /// Tool type and configuration mode are serialized as shorts and exposed as enums through
        /// the casting properties below, so both enum values must fit in a short.
        /// </summary>
        [DataMember]
        private short _customToolType;
        [DataMember]
        private short _customToolConfigurateMode;

        /// <summary>
        /// Nullable, so a request can leave the configuration id out.
        /// </summary>
        [DataMember]
        public int? CustomToolConfigId { get; set; }

        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public byte[] ConfigurationData { get; set; }

        [DataMember]
        public long CustomToolReferencedObjectId { get; set; }

        [DataMember]
        public long NodeId { get; set; }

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
        public List<int> Quantities { get; set; }

        [DataMember]
        public DataContracts.eCommerce.RecipientInfo SoldTo { get; set; }

        [DataMember]
        public DataContracts.eCommerce.ShippingAddress ShipTo { get; set; }

        [DataMember]
        public bool IsEcommerceTestMode { get; set; }

        [DataMember]
        public bool ByPassPriceAndAvailabilityInfo { get; set; }

        [DataMember]
        public bool LogRequest { get; set; }

        [DataMember]
        public PurchasingAccount.JaldetiaCustomerAccountInfoWeb JaldetiaCustomerAccountInfo { get; set; }
    }
}
