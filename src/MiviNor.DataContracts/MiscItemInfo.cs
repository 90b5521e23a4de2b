/*
 * Record for a miscellaneous item under a parent node. On top of DatabaseObject, it carries an id,
 * a description, product info, a quantity, an image name, a brand or other-brand text, a tool
 * status, a replacement flag, audit fields and a sort index.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ToolProductInfo))]
    public class MiscItemInfo : DatabaseObject, IMiscItemInfo
    {
        #region IMiscItemInfo members

        /// <summary>
        /// Id, Description, Quantity and ImageName have explicit Order values 1 to 4.
        /// DataContractSerializer writes members without an Order first, alphabetically, and then
        /// these four in ascending order.
        /// </summary>
        [DataMember(Order = 1)]
        public Int64 Id { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }

        /// <summary>
        /// ProductInfo deserializes as ToolProductInfo through the KnownType attribute.
        /// </summary>
        [DataMember]
        public IToolProductInfo ProductInfo { get; set; }

        [DataMember(Order = 3)]
        public Int32 Quantity { get; set; }

        [DataMember(Order = 4)]
        public String ImageName { get; set; }

        [DataMember]
        public Int64 ParentNodeId { get; set; }

        [DataMember]
        public Brand Brand { get; set; }

        [DataMember]
        public string OtherBrandDescription { get; set; }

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

        [DataMember]
        public int SortOrderIndex { get; set; }
        #endregion
    }
}
