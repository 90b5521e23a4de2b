/*
 * A RelatedToolProduct that also carries a sequence of long node ids in InsertProductNode.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolInsert : RelatedToolProduct, IToolInsert
    {
        [DataMember]
        public IEnumerable<long> InsertProductNode { get; set; }
    }
}
