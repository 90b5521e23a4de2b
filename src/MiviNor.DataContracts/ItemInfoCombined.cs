/*
 * Tool item info that also meets IMiscItemInfo by adding a description and an IsToolItem flag.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    public class ItemInfoCombined : ToolItemInfo, IMiscItemInfo
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsToolItem { get; set; }
    }
}
