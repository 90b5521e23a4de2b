/*
 * Named list of related products; the list is typed by interface, so RelatedToolProduct is
 * declared as a known type for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(RelatedToolProduct))]

    public class RelatedToolProductGroup : DatabaseObject, IRelatedToolProductGroup
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<IRelatedToolProduct> RelatedToolProducts { get; set; }
    }
}
