using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Job header data. LockInfo is interface-typed, so it is registered as a KnownType.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(LockInfo))]
    public class JobInfo : IJobInfo
    {
        [DataMember]
        public long Id { get; set; }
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
        public int ImageId { get; set; }
        /// <summary>
        /// Brands travel as shorts on the wire; Brands below casts them to and from the enum.
        /// </summary>
        [DataMember]
        private List<short> _brands { get; set; }
        /// <summary>
        /// Every read builds a new list, so Add or Remove on the result never reaches the stored
        /// data. Assign a whole list instead. Null maps to null both ways.
        /// </summary>
        public List<Brand> Brands
        {
            get
            {
                return _brands?.Select(b => (Brand)b).ToList();
            }
            set
            {
                _brands = value?.Select(b => (short)b).ToList();
            }
        }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool? IsShared { get; set; }
        [DataMember]
        public ILockInfo LockInfo { get; set; }
        [DataMember]
        public bool? IsOwnedByCurrentUser { get; set; }
        [DataMember]
        public string CompatibilityVersion { get; set; }
        [DataMember]
        public int ParentFolderId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// DateTime values pass through without any time zone handling here.
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
