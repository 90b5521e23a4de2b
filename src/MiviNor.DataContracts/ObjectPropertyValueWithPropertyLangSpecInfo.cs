/*
 * Extends ObjectPropertyValue with an invariant property key plus the property name and value
 * description in a specific language, all carried as serialized strings.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class ObjectPropertyValueWithPropertyLangSpecInfo : ObjectPropertyValue, IObjectPropertyValueWithPropertyLangSpecInfo
    {
        [DataMember]
        public string InvariantPropertyKey { get; set; }

        [DataMember]
        public string LanguageSpecificPropertyName { get; set; }

        [DataMember]
        public string LanguageSpecificValueDescription { get; set; }
    }
}
