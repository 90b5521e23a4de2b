#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A property value of an NC machine property group.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class ClientUserNcMachGroupPropertyValue : IClientUserNcMachGroupPropertyValue
    {
        [DataMember]
        public int NcMachinePropertyGroupId { get; set; }

        /// <summary>
        /// The property id is sent as an int, since the PropId property is not a data member.
        /// </summary>
        [DataMember]
        private int _propertyId;

        public PropId PropertyId
        {
            get { return (PropId)_propertyId; }
            set { _propertyId = (int)value; }
        }

        [DataMember]
        public string StringValue { get; set; }
    }
}
