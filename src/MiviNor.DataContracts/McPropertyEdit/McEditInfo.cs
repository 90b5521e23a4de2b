/*
 * Response contract holding edit data for each item, plus a list of order numbers reported as
 * unknown.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McPropertyEdit;

namespace MiviNor.DataContracts.McPropertyEdit
{
    [DataContract(Namespace = "MiviNor.DataContracts.McPropertyEdit")]
    [KnownType(typeof(McEditItemInfo))]
    public class McEditInfo : ZalveRoEditInfo
    {
        /// <summary>
        /// The list is typed as the base item class, and McEditItemInfo is registered as a known
        /// type so its instances round-trip.
        /// </summary>
        [DataMember]
        public List<ZalveRoEditItemInfo> ItemInfos { get; set; }

        [DataMember]
        public List<string> UnknownOrderNumbers { get; set; }
    }
}
