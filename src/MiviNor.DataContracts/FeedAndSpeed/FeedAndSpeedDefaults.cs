/*
 * Serializable default values for a feed and speed calculation: machining styles, grooving
 * category, workpiece diameter, dry machining and milling operation flags, hole depth and property
 * values. The KnownType attributes let the serializer accept GenericFeedAndSpeedDefaults in place
 * of this class.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    [KnownType(typeof(GenericFeedAndSpeedDefaults))]
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedDefaults : IFeedAndSpeedDefaults
    {
        [DataMember]
        public MachiningStyle DefaultCuttingSpeedMachiningStyle { get; set; }
        [DataMember]
        public MachiningStyle DefaultFeedPerToothMachiningStyle { get; set; }
        [DataMember]
        public GroovingCutoffApplicationCategory GroovingCutoffApplicationCategory { get; set; }
        [DataMember]
        public decimal WorkpieceDiameter { get; set; }
        [DataMember]
        public bool IsDryMachiningAvailable { get; set; }
        /// <summary>
        /// The elements are typed by interface, so each one must be one of the ObjectPropertyValue
        /// classes registered above, or deserialization fails.
        /// </summary>
        [DataMember]
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        [DataMember]
        public MillOperationType MillOperationType { get; set; }
        [DataMember]
        public bool IsMillOperationTypeNotSupported { get; set; }
        [DataMember]
        public decimal? DepthOfHole { get; set; }
    }
}
