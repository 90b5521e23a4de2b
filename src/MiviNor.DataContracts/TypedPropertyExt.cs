/*
 * A serializable record that pairs a fractional flag with an interface-typed property.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(DataContracts.TypedProperty))]
    public class TypedPropertyExt : ITypedPropertyExt
    {
        [DataMember]
        public bool IsFractional { get; set; }

        /// <summary>
        /// This member is interface-typed, so its concrete value must be a known type such as
        /// TypedProperty.
        /// </summary>
        [DataMember]
        public ITypedProperty TypedProperty { get; set; }
    }
}
