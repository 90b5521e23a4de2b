/*
 * Data contract for an icon with a title and image URL; Order puts Title before ImageUrl on the
 * wire.
 */
namespace MiviNor.DataContracts.ToolSvc
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ApplicationIcon
    {
        [DataMember(Order=1)]
        public string Title { get; set; }
        [DataMember(Order=2)]
        public string ImageUrl { get; set; }
    }
}
