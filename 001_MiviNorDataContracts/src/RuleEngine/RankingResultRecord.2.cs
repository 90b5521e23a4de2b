using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    public class RankingResultRecord : IRankingResultRecord
    {
        /// <value type="long list">Additional object ids</value>
        [DataMember]
        public List<long> ObjectIds { get; set; }
        /// <value type="objectpropertyvalue list">Additional object property values</value>
        [DataMember]
        public List<IObjectPropertyValue> CalculatedPropertyValues { get; set; }
        /// <value type="decimal number">Decimal number used as rankings score</value>
        [DataMember]
        public decimal RankingScore { get; set; }
    }
}
