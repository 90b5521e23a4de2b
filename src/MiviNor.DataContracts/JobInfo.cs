/*
 * Serializable job record holding identity, title and description, material details, brands,
 * active, shared and lock state, send-job messages and audit fields. MaterialBrand and Brands are
 * not data members themselves. They convert to and from private Int16 fields that are serialized,
 * so the serialized data carries plain numbers rather than Brand enum values.
 */
namespace MiviNor.DataContracts
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Enum;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(LockInfo))]
    [KnownType(typeof(SendJobMessage))]
    public class JobInfo : IJobInfo
    {
        #region members

        /// <summary>
        /// A null here reads back as a null MaterialBrand, and a null MaterialBrand stores null
        /// here.
        /// </summary>
        [DataMember]
        private Nullable<Int16> _materialBrand;

        [DataMember]
        private List<Int16> _brands;

        #endregion

        #region Properties


        [DataMember]
        public Int64 Id { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string MaterialGroup { get; set; }

        [DataMember]
        public string MaterialDescription { get; set; }

        [DataMember]
        public Nullable<Int32> MaterialId { get; set; }

        [DataMember]
        public string MaterialStandard { get; set; }

        public Nullable<Brand> MaterialBrand
        {
            get
            {
                // A nullable enum cast keeps null as null and otherwise reuses the number, so a
                // stored 3 reads back as (Brand)3.
                return (Nullable<Brand>)_materialBrand;
            }

            set
            {
                _materialBrand = (Nullable<Int16>)value;
            }
        }

        [DataMember]
        public string MaterialName { get; set; }

        [DataMember]
        public Int32 ImageId { get; set; }

        public List<Brand> Brands
        {
            get
            {
                // Each get builds a new list, so adding to or editing the returned list leaves
                // _brands unchanged; assign the property to change the stored brands.
                return this._brands.IsNull() ? null : this._brands.Select(b => (Brand)b).ToList();
            }

            set
            {
                // A value for which IsNull is true is stored as null rather than as an empty list;
                // otherwise each Brand is converted to Int16 into a fresh list.
                this._brands = value.IsNull() ? null : value.Select(b => (Int16)b).ToList();
            }
        }

        [DataMember]
        public Nullable<Boolean> IsActive { get; set; }

        [DataMember]
        public Nullable<Boolean> IsShared { get; set; }

        /// <summary>
        /// LockInfo and SendJobMessages deserialize through the LockInfo and SendJobMessage known
        /// types.
        /// </summary>
        [DataMember]
        public ILockInfo LockInfo { get; set; }

        [DataMember]
        public Nullable<Boolean> IsOwnedByCurrentUser { get; set; }

        [DataMember]
        public string CompatibilityVersion { get; set; }

        [DataMember]
        public Int32 ParentFolderId { get; set; }

        [DataMember]
        public List<ISendJobMessage> SendJobMessages { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }

        #endregion
    }
}
