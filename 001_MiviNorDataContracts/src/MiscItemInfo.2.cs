using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Misc item record. ProductInfo is interface-typed and resolved through ToolProductInfo.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(ToolProductInfo))]
    public class MiscItemInfo : DatabaseObject, IMiscItemInfo
    {
        /// <summary>
        /// Members without Order are serialized first, in alphabetical order, followed by Order
        /// 1–4. Changing an Order value changes the wire layout.
        /// </summary>
        [DataMember(Order = 1)]
        public long Id { get; set; }
        [DataMember(Order = 2)]
        public string Description { get; set; }
        [DataMember]
        public IToolProductInfo ProductInfo { get; set; }
        [DataMember(Order = 3)]
        public int Quantity { get; set; }
        [DataMember(Order = 4)]
        public string ImageName { get; set; }
        [DataMember]
        public long ParentNodeId { get; set; }
        /// <summary>
        /// Sent as an enum member, unlike the short-backed brand lists in JobInfo.
        /// </summary>
        [DataMember]
        public Brand Brand { get; set; }
        [DataMember]
        public ToolStatus ToolStatus { get; set; }
        [DataMember]
        public bool HasReplacement { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
