/*
 * Data contract reporting whether an item is available at a location, with the location's code,
 * name and image id, a message, a preferred flag, a quantity held as text and a formatted price.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class GlobalAvailability : IGlobalAvailability
    {
        #region Data Members
        [DataMember]
        public bool IsAvailable { get; set; }
        /// <summary>
        /// Private setters mean the data contract serializer can still populate these members,
        /// while callers outside the class cannot assign them.
        /// </summary>
        [DataMember]
        public string LocationCode { get; private set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Message { get; private set; }
        [DataMember]
        public bool IsPreferred { get; private set; }
        [DataMember]
        public string Quantity { get; private set; }
        [DataMember]
        public int LocationImageId { get; set; }
        [DataMember]
        public string FormattedPrice { get; set; }


        #endregion
    }
}
