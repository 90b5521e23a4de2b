/*
 * Carries one flag per tool item id saying whether that item's length is editable.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class AssemblyToolItemsEditLengthData : IAssemblyToolItemsEditLengthData
    {
        [DataMember]
        public Dictionary<long, bool> ToolItemEditableLength { get; set; }
    }
}
