/*
 * Data contract holding two MaterialGroup lists, first choice and alternate choice, with Order
 * placing FirstChoice before AlternateChoice.
 */
namespace MiviNor.DataContracts.ToolSvc
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class WorkpieceMaterials
    {
        [DataMember(Order=1)]
        public List<MaterialGroup> FirstChoice { get; set; }
        [DataMember(Order=2)]
        public List<MaterialGroup> AlternateChoice { get; set; }
    }
}
