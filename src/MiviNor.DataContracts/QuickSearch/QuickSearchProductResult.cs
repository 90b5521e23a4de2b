/*
 * One product hit from a quick search, extending DatabaseObject with catalog numbers, grade, an
 * optional module link, replacement status, customer part number and an image name.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.QuickSearch
{
    [DataContract(Namespace = "MiviNor.DataContracts.QuickSearch")]
    public class QuickSearchProductResult : DatabaseObject, MiviNor.DataContractsInterface.QuickSearch.IQuickSearchProductResult
    {
        [DataMember] public string OrderNumber { get; set; }
        [DataMember] public string ANSICatalogNumber { get; set; }
        [DataMember] public string ISOCatalogNumber { get; set; }
        [DataMember] public string Grade { get; set; }
        [DataMember] public long? ModuleObjectId { get; set; }
        [DataMember] public string ModuleDescription { get; set; }
        [DataMember] public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, so a sender can leave replacement status unset, and readers must handle null
        /// separately from false.
        /// </summary>
        [DataMember] public bool? HasReplacement { get; set; }
        [DataMember] public string CustomerPartNumber { get; set; }
        [DataMember] public string ImageName { get; set; }
    }
}
