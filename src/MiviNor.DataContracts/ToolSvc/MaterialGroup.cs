/*
 * Data contract naming a material group with an HTML color code string; members serialize
 * alphabetically.
 */
namespace MiviNor.DataContracts.ToolSvc
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialGroup
    {
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string HtmlColorCode { get; set; }
    }
}
