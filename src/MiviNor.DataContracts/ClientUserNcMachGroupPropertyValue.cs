/*
 * Data contract pairing an NC machine property group id and a property id with a string value.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientUserNcMachGroupPropertyValue : IClientUserNcMachGroupPropertyValue
    {
        [DataMember]
        public int NcMachinePropertyGroupId { get; set; }

        /// <summary>
        /// The serializer stores this int field, and PropertyId only casts it to and from PropId,
        /// so the wire form is a plain number.
        /// </summary>
        [DataMember] private int _propertyId;
        public PropId PropertyId
        {
            get { return (PropId)_propertyId; }
            set { _propertyId = (int)value; }
        }

        [DataMember]
        public string StringValue { get; set; }
    }
}
