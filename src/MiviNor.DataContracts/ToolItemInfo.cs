/*
 * Data contract for one tool item: identity and quantity, audit fields, its parent node,
 * connection and status flags, and interface-typed product and extension info. ToolProductInfo and
 * ToolExtensionInfo are known types so those interface members deserialize. The WPS port order
 * override is serialized as int values in a private dictionary and exposed as PropId values
 * through a converting property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof (ToolProductInfo))]
    [KnownType(typeof (ToolExtensionInfo))]
    public class ToolItemInfo : DatabaseObject, IToolItemInfo
    {
        /// <summary>
        /// DataContractSerializer writes inherited ObjectId first, then this class's members
        /// without an Order alphabetically, and these three last in Order 1, 2, 3; this Id is
        /// separate from ObjectId.
        /// </summary>
        [DataMember(Order = 1)]
        public long Id { get; set; }

        [DataMember(Order = 2)]
        public int Quantity { get; set; }

        [DataMember(Order = 3)]
        public string ImageName { get; set; }

        //Activity Info
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime DateCreated { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public System.DateTime DateModified { get; set; }

        //ToolItem
        [DataMember]
        public long ParentNodeId { get; set; }
        [DataMember]
        public long? MsToolItemId { get; set; }
        [DataMember]
        public short MsPortNumber { get; set; }
        [DataMember]
        public ToolItemConnectionMode ToolItemConnectionMode { get; set; }
        [DataMember]
        public bool IsMsOpen { get; set; }
        [DataMember]
        public bool IsWpsOpen { get; set; }
        [DataMember]
        public Brand Brand { get; set; }
        [DataMember]
        public string OtherBrandDescription { get; set; }
        [DataMember]
        public IToolProductInfo ProductInfo { get; set; }
        [DataMember]
        public IToolExtensionInfo ToolExtensionInfo { get; set; }
        [DataMember]
        public decimal Offset { get; set; }
        [DataMember]
        public ToolStatus ToolStatus { get; set; }
        [DataMember]
        public bool HasReplacement { get; set; }
        /// <summary>
        /// Int-valued serialized form behind OverrideWpsPortNumberOrder; it is read and written
        /// only through that property.
        /// </summary>
        [DataMember]
        private Dictionary<int, int> _overrideWpsPortNumberOrder;
        [DataMember]
        public bool IsCustomTool { get; set; }
        [DataMember]
        public AssemblyItemGroup AssemblyItemGroup { get; set; }
        [DataMember]
        public bool IsDeletable { get; set; }
        [DataMember]
        public bool IsEditable { get; set; }

        [DataMember]
        public bool DrivesFeedAndSpeed { get; set; }

        [DataMember]
        public int SortOrderIndex { get; set; }

        /// <summary>
        /// Each get builds a new dictionary by casting ints to PropId, so edits to the returned
        /// dictionary are not stored; assign a whole dictionary instead. Null passes through in
        /// both directions.
        /// </summary>
        public Dictionary<int, PropId> OverrideWpsPortNumberOrder
        {
            get
            {
                return _overrideWpsPortNumberOrder?.ToDictionary(p => p.Key, p => (PropId) p.Value);
            }

            set
            {
                _overrideWpsPortNumberOrder = value?.ToDictionary(p => p.Key, p => (int) p.Value);
            }
        }
    }
}
