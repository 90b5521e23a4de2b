using System.Runtime.Serialization;
using MiviNor.DataContracts.eCommerce;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public class CustomToolRequestContext
    {
        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public int ConfigurationDataDocId { get; set; }

        [DataMember]
        public long CustomToolReferencedObjectId { get; set; }

        /// <summary>
        /// The enum is serialized through a private short field, so the wire carries a plain number
        /// and enum renames do not change the contract. Any enum value beyond the short range would
        /// be truncated by the cast.
        /// </summary>
        [DataMember]
        private short _customToolType;
        public UserCustomToolType CustomToolType
        {
            // Casting does not validate: an unknown number from a client yields an undefined enum
            // value rather than an error.
            get { return (UserCustomToolType)_customToolType; }
            set { _customToolType = (short)value; }
        }

        [DataMember]
        private short _customToolConfigurateMode;
        public UserCustomToolConfigMode CustomToolConfigurateMode
        {
            get { return (UserCustomToolConfigMode)_customToolConfigurateMode; }
            set { _customToolConfigurateMode = (short)value; }
        }

        [DataMember]
        public long NodeId { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public RecipientInfo SoldTo { get; set; }

        [DataMember]
        public ShippingAddress ShipTo { get; set; }

        [DataMember]
        public bool IsEcommerceTestMode { get; set; }

        /// <summary>
        /// Lets a caller skip the price and availability lookup, so price results may be absent
        /// when set.
        /// </summary>
        [DataMember]
        public bool ByPassPriceAndAvailabilityInfo { get; set; }
    }
}
