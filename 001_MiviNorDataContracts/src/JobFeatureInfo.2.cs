#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// One machining feature of a job with its tool assemblies.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof (ToolAssemblyInfo))]
    public class JobFeatureInfo : IJobFeatureInfo, IStatusInfo
    {
        #region Properties

        [DataMember]
        public long JobFeatureId { get; set; }
        [DataMember]
        public int FeatureId { get; set; }
        [DataMember]
        public string FeatureName { get; set; }
        [DataMember]
        public string FeatureParameters { get; set; }
        [DataMember]
        public string FeatureValues { get; set; }
        /// <summary>
        /// Null when the feature has no sequence id.
        /// </summary>
        [DataMember]
        public int? FeatureSequenceId { get; set; }
        [DataMember]
        public Units UnitSystem { get; set; }
        [DataMember]
        public int Sequence { get; set; }
        [DataMember]
        public string ExternalId { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public DateTime DateModified { get; set; }
        [DataMember]
        public IList<IToolAssemblyInfo> ToolAssemblyInfos { get; set; }

        #endregion
    }
}
