/*
 * Data contract for a node id and title, written with Id first as Order sets.
 */
namespace MiviNor.DataContracts.ToolSvc
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class TreeNode
    {
        [DataMember(Order=1)]
        public long Id { get; set; }
        [DataMember(Order=2)]
        public string Title { get; set; }
    }
}
