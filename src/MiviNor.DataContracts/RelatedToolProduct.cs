/*
 * Partial data contract that inherits ObjectId and adds a material number and an ANSI catalog
 * number as strings; ToolInsert extends it.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class RelatedToolProduct : DatabaseObject, IRelatedToolProduct
    {
        [DataMember]
        public string MaterialNumber { get; set; }

        [DataMember]
        public string ANSICatalogNumber { get; set; }
    }
}
