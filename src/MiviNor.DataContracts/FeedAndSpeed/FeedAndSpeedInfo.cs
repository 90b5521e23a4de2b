/*
 * Result contract that links cutter, cartridge and insert object ids to their calculation results
 * and property values. It also carries the grooving category and three PropId members for feed
 * minimum, maximum and default.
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
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public class FeedAndSpeedInfo : IFeedAndSpeedInfo
    {
        [DataMember]
        public long CutterObjectId { get; set; }

        [DataMember]
        public long CartridgeObjectId { get; set; }

        [DataMember]
        public long InsertObjectId { get; set; }

        [DataMember]
        public CalculationResults Results { get; set; }

        /// <summary>
        /// The elements are typed by interface, so only the two ObjectPropertyValue classes
        /// registered on this type can be read back from the wire.
        /// </summary>
        [DataMember]
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }

        [DataMember]
        public GroovingCutoffApplicationCategory GroovingCutoffApplicationCategory { get; set; }
        
        [DataMember]
        public PropId FeedMinProperty { get; set; }
        
        [DataMember]
        public PropId FeedMaxProperty { get; set; }
        
        [DataMember]
        public PropId FeedDefaultProperty { get; set; }
    }
}
