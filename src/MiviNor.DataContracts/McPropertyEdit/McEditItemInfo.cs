/*
 * One editable item, identified by object id, order number and catalog number, with its type
 * strings and the property entries to edit.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McPropertyEdit;

namespace MiviNor.DataContracts.McPropertyEdit
{
    [DataContract(Namespace = "MiviNor.DataContracts.McPropertyEdit")]
    [KnownType(typeof(McEditPropInfo))]
    public class McEditItemInfo : ZalveRoEditItemInfo
    {
        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string CatalogNumber { get; set; }

        [DataMember]
        public List<string> McTypes { get; set; }

        /// <summary>
        /// Entries are declared as the base property type, and McEditPropInfo is listed as a known
        /// type so those subclass instances survive serialization.
        /// </summary>
        [DataMember]
        public List<ZalveRoEditPropInfo> PropInfos { get; set; }
    }
}
