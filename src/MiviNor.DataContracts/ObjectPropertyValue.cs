using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ObjectPropertyValue : DatabaseObject, IObjectPropertyValue
    {
        /// <summary>
        /// Not serialized. Any int casts to PropId without a check, so an unset _propertyId reads
        /// back as PropId 0 instead of failing.
        /// </summary>
        public PropId PropertyId { get { return (PropId)_propertyId; } set { _propertyId = (int)value; } }

        [DataMember]
        public decimal? NumericValue { get; set; }

        [DataMember]
        public string StringValue { get; set; }

        [DataMember]
        public DateTime? DateValue { get; set; }

        // W A R N I N G
        //
        //  This value MUST ALWAYS be set with the proper int when then ObjectPropertyValue is constructed.
        //  Because PropertyId is not annotated with DataMember, only this field is serialized
        //  and PropertyId is read back from it.
        [DataMember]
        public int _propertyId { get; set; }  
    }
}
