/*
 * One ranking result: the object ids it applies to, the property values computed for them, a
 * decimal score, and the brand of the source that contributed the row.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]

    public class RankingResultRecord : IRankingResultRecord
    {
        /// <summary>
        /// This is a list, so a single RankingScore covers every id in it.
        /// </summary>
        [DataMember]
        public List<long> ObjectIds { get; set; }
       
        /// <summary>
        /// Both ObjectPropertyValue and its language-specific variant are known types, so either
        /// one may appear in this list.
        /// </summary>
        [DataMember]
        public List<IObjectPropertyValue> CalculatedPropertyValues { get; set; }
        
        [DataMember]
        public decimal RankingScore { get; set; }

        [DataMember]
        public Brand RowSourceBrand { get; set; }  // provides brand of the catalog / adapter ins that contributed to this ranking info
    }
}
